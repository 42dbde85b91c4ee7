using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void LogoFadesOutToTheTitleAfterItsDelay()
    {
        Scenes.Boot();
        Assert.Equal(1, ErrorsLogged(() => JsonLoader.GetString(99, "OptionsUI/jsonSettingName", 0)));
        Assert.Equal(Scenes.Logo, ActiveScene);
        // After 119 frames the logo scene must still be active, so the switch to the title is
        // expected within the next 60 steps.
        EngineLoop.Run(119);
        Assert.Equal(Scenes.Logo, ActiveScene);

        FadeCanvas fade = Singleton<FadeCanvas>.Instance;
        float lastAlpha = fade.FadeImage.color.a;
        int risingFrames = 0;
        // The loop stops at 60 steps or as soon as the scene leaves the logo, so only fade frames
        // before the switch count as rising.
        for (int i = 0; i < 60 && ActiveScene == Scenes.Logo; i++)
        {
            EngineLoop.Step();
            if (fade.FadeImage.color.a > lastAlpha) risingFrames++;
            lastAlpha = fade.FadeImage.color.a;
        }

        Assert.Equal(Scenes.MainMenu, ActiveScene);
        Assert.True(risingFrames > 10, "the fade-out went from clear to black over the frames");
        Assert.Equal(Color.black, fade.FadeImage.color);

        Program.RunStartPath();
        System.IO.StringReader input = new System.IO.StringReader("DownArrow 1\nDownArrow 1\nDownArrow 1\nDownArrow 1\nZ 1\n60\n");
        Program.RunLines(input);
        // The unread "60" line shows that RunLines stopped after the Z line.
        Assert.Equal("60", input.ReadLine());

        // A second boot must log the same single error again.
        Scenes.Boot();
        Assert.Equal(1, ErrorsLogged(() => JsonLoader.GetString(99, "OptionsUI/jsonSettingName", 0)));
    }
}
