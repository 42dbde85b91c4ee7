/*
 * Effect hooks for one character. Each method moves a shared particle animator to a particlePos
 * point, often sets its sorting order and replays a state from the start. Some methods also spawn
 * a pooled particle, a fish-eye pulse or a shock wave.
 */
using UnityEngine;

public class OrgeEffect : MonoBehaviour
{
    public Transform[] particlePos;
    public GameObject bigStepParticle;

    public float smashWaveAttackEffect_Time;
    public float smashWaveAttackEffect_Dist;

    
    public Animator anim_Particle_1;
    public SpriteRendererLayerChange particle_1_Layer;
    public void SlidingStepParticle()
    {
        // particlePos needs at least two entries here: index 1 places the animator and index 0
        // places the spawned particle.
        particle_1_Layer.ChangeLayerOrder(-25);
        anim_Particle_1.transform.position = particlePos[1].position;
        anim_Particle_1.Play("Foot",0,0);
        SimplePool.Spawn(bigStepParticle, particlePos[0].transform.position, Quaternion.identity).SendMessage("OnParticle");
    }

    public void Sliding()
    {
        anim_Particle_1.transform.position = particlePos[0].position;
        anim_Particle_1.Play("Sliding", 0, 0);
        Vector3 ScreenPoint = Camera.main.WorldToScreenPoint(particlePos[0].transform.position);
        // Dividing by the pixel size gives 0–1 coordinates for the fish-eye centre; for example, x
        // = 960 on a 1920-wide camera gives 0.5.
        CameraPlay.FishEye(ScreenPoint.x / Camera.main.pixelWidth, ScreenPoint.y / Camera.main.pixelHeight, 0.25f,0.2f);
        // Sliding raises the wave speed to 5, while SmashWaveAttackEffect restores the base speed
        // before its wave. Any other effect uses whichever speed was set last.
        ShockWaveEffect.Instance.ChangeWaveSpeed(5f);
        ShockWaveEffect.Instance.OnShockWave(particlePos[0].transform.position, 1f);
    }

    public void SmashWaveAttackEffect()
    {
        particle_1_Layer.ChangeLayerOrder(2);
        anim_Particle_1.transform.position = particlePos[0].position;
        anim_Particle_1.Play("Play", 0, 0);
        ShockWaveEffect.Instance.BaseWaveSpeed();
        ShockWaveEffect.Instance.OnShockWave(particlePos[0].transform.position, 0.12f);
    }

    public void FootStepAttackEffect()
    {
        particle_1_Layer.ChangeLayerOrder(2);
        anim_Particle_1.transform.position = particlePos[0].position;
        anim_Particle_1.Play("Play", 0, 0);
    }
}
