/*
 * Boots to the title, starts the intro animation with a counting callback, then steps the engine
 * and checks each stage in order: the camera's descent, the doors and heat wave, the lamp's scale
 * change, the move through the doors, the fade to black and a single callback.
 */
using UnityEngine;
using Xunit;

public class IntroTests : GameTest
{
    [Fact]
    public void TheTitleIntroGoesDownOpensTheDoorsGoesInFadesAndCallsBack()
    {
        Scenes.Boot();
        Program.RunStartPath();
        MainMenuAnimations anim = Object.FindObjectOfType<MainMenu>().mainMenuAnim;
        Transform lamp = Object.FindObjectOfType<LampLightMask>().transform;
        float leftDoor = anim.leftDoorTrans.position.x, rightDoor = anim.rightDoorTrans.position.x;
        int calls = 0;
        anim.StartGameAnimation(() => calls++);
        Assert.Equal(anim.cameraStartPos, anim.cameraTrans.position);

        EngineLoop.Run(85);
        Assert.True(anim.cameraTrans.position.y < -5f && !anim.heatWaveObj.activeSelf, "the camera goes down to the doors first");
        float lampScale = lamp.localScale.x;
        EngineLoop.Run(40);
        Assert.True(anim.heatWaveObj.activeSelf && anim.leftDoorTrans.position.x < leftDoor && anim.rightDoorTrans.position.x > rightDoor);
        Assert.NotEqual(lampScale, lamp.localScale.x);
        Assert.InRange(lamp.localScale.x, 0.9f, 1.1f);
        // Steps at most 300 frames and stops as soon as the callback fires; the 60 extra steps
        // further down then check it does not fire again.
        for (int i = 0; i < 300 && calls == 0; i++) EngineLoop.Step();
        Assert.Equal(1, calls);
        Assert.NotNull(CameraPlay.LastPitch);
        Assert.True(anim.cameraTrans.position.z > -6f, "the camera went in through the doors");
        // Precision 1 rounds both sides to one decimal, so an alpha of 0.96 still counts as 1.
        Assert.Equal(1f, anim.fadeImg.color.a, 1);
        Assert.Equal(Color.black, Singleton<FadeCanvas>.Instance.FadeImage.color);
        EngineLoop.Run(60);
        Assert.Equal(1, calls);
    }
}
