/*
 * Drives an existing particle system so that its live particles fly toward a target each frame
 * after a start delay. The target is a set transform, the player, or the mana bar position from
 * the UI. OnParticle or OnParticle_Max arms the system: each sizes a buffer, restarts emission,
 * and sets isOn, which Update needs before doing anything. Particles that come close enough can be
 * hidden, and the first hiding of each particle triggers a clear effect or a mana gain. Update
 * writes the moved particles back every frame until an optional cutoff. When isDestroy is set, the
 * object is returned to its pool five seconds after arming.
 */
using UnityEngine;
using System.Collections;

public class BoomAndTracking : MonoBehaviour {
    private ParticleSystem ps;
    private ParticleSystem.Particle[] m_Particles;

    public Transform target;
    public float speed = 5f;
    int numParticlesAlive;
    float timer;
    public float delay;

    bool isOn = false;
    // 플레이어 추적인지 자기 자신 추적인지
    public bool isTrackingToPlayer;
    // 먼지를 흡수하는 모션
    public bool useOffDelay;
    float offDelay = 2f;
    // 타겟에 가까우면 사라지는기능
    public bool isCloseTargetDisapear;
    public float fTargetCloseDistance;

    // 타겟에 가까우면 깨끗하게 먼지를 없애주는 기능
    public bool isDirtMana;

    // UI쪽 Transform을 쫒아가는 기능
    public bool isTrackingToManaBar;


    // 죽으면 자동으로 파괴되게 하는 매니저
    public bool isDestroy;

    Vector3 direction;

    private void Start() {
        ps = GetComponent<ParticleSystem>();
        if (GetComponent<Transform>() == false) {
            var t = GetComponent<Transform>();
        }
    }
    /// <summary>
    /// The buffer takes the larger of the current max and the requested count, so GetParticles and
    /// SetParticles never outgrow it. The system is then cleared and its max set to the requested
    /// count before playing again.
    /// </summary>
    public void OnParticle_Max(int _particleCount) {
        ps = GetComponent<ParticleSystem>();
        if (GetComponent<Transform>() == false) {
            var t = GetComponent<Transform>();
        }
        m_Particles = new ParticleSystem.Particle[Mathf.Max(ps.main.maxParticles, _particleCount)];
        for (int i = 0; i < numParticlesAlive; i++) {
            m_Particles[i].startColor = Color.white;
        }

        numParticlesAlive = ps.GetParticles(m_Particles);
        ps.Clear(true);
        ps.maxParticles = _particleCount;
        ps.Play();
        timer = 0f;
        isOn = true;            // 시작

        if (isDestroy) {
            StartCoroutine(DestroySelf());
        }
    }
    public void OnParticle() {
        ps = GetComponent<ParticleSystem>();
        if (GetComponent<Transform>() == false) {
            var t = GetComponent<Transform>();
        }
        // Same arming as OnParticle_Max, but the buffer is sized only to the system's current max
        // particle count.
        m_Particles = new ParticleSystem.Particle[ps.main.maxParticles];
        for (int i = 0; i < numParticlesAlive; i++) {
            m_Particles[i].startColor = Color.white;
        }

        numParticlesAlive = ps.GetParticles(m_Particles);
        ps.Clear(true);
        ps.Play();
        timer = 0f;
        isOn = true;            // 시작

        if (isDestroy) {
            StartCoroutine(DestroySelf());
        }
    }
    void Update() {
        if (isOn) {
            timer += Time.deltaTime;
            // Tracking starts only once delay seconds have passed since arming. Each frame it
            // reads the live particles, moves each toward its target by at most speed times frame
            // time, and writes them back.
            if(timer > delay) {
                numParticlesAlive = ps.GetParticles(m_Particles);
                float step = speed * Time.deltaTime;
                for (int i = 0; i < numParticlesAlive; i++) {
                    if (isTrackingToManaBar == false) { 
                        m_Particles[i].position = Vector3.MoveTowards(m_Particles[i].position, isTrackingToPlayer  ? Singleton<PlayerBase>.Instance.transform.position : target.position, step);
                        if (isCloseTargetDisapear) {
                            // Color.white minus Color.white is (0,0,0,0), fully transparent.
                            // Comparing against it marks a particle as already handled, so the
                            // clear effect fires only once per particle even while that particle
                            // stays near the target.
                            if(Vector3.Distance(m_Particles[i].position, isTrackingToPlayer ? Singleton<PlayerBase>.Instance.transform.position : target.position) < fTargetCloseDistance && m_Particles[i].startColor != Color.white - Color.white ) {
                                if (isDirtMana) {
                                    Singleton<ParticleManager>.Instance.OnClearParticle(Singleton<PlayerBase>.Instance.transform.position);
                                }
                                m_Particles[i].startColor = Color.white - Color.white;
                            }
                        }
                    }
                    else {            // ui매니저에 좌표 추적.
                        m_Particles[i].position = Vector3.MoveTowards(m_Particles[i].position, Singleton<ManaBarPosition>.Instance.GetPosition(), step);
                        if (isCloseTargetDisapear) {
                            // Each particle that reaches the mana bar adds mana once; it is then
                            // made transparent so it is not counted again.
                            if (Vector3.Distance(m_Particles[i].position, Singleton<ManaBarPosition>.Instance.GetPosition()) < fTargetCloseDistance && m_Particles[i].startColor != Color.white - Color.white) {
                                Singleton<PlayerBase>.Instance._Status.AddCurMP_ByClearMana();
                                m_Particles[i].startColor = Color.white - Color.white;
                            }
                        }
                    }
                }
                ps.SetParticles(m_Particles, numParticlesAlive);

                // offDelay is counted from arming, like delay, so with delay 0.5 tracking lasts
                // about 1.5 seconds before isOn stops further updates.
                if (useOffDelay) {
                    if (timer > offDelay) {
                        isOn = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns this object to SimplePool after a fixed five seconds, regardless of particle state.
    /// </summary>
    IEnumerator DestroySelf() {
        yield return new WaitForSeconds(5f);
        SimplePool.Despawn(this.gameObject);
    }
}
