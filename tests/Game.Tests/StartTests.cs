/*
 * Drives the Logo scene one engine frame at a time and checks that its four objects appear one by
 * one in a fixed order.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void LogoSceneShowsTheThreeLogosInTurnThenTheLoadingTitle()
    {
        Application.LoadLevel("Logo");
        LogoUIMgr logo = Scenes.Find<LogoUIMgr>();
        GameObject[] shown = { logo.googleLogo, logo.purple, logo.feel, logo.LoadingTitle };
        // Zero means not yet seen, which works because frames count from 1.
        int[] firstFrame = new int[4];
        for (int frame = 1; frame <= 240; frame++)
        {
            Engine.Frame();
            for (int i = 0; i < 4; i++)
                if (shown[i].activeSelf && firstFrame[i] == 0) firstFrame[i] = frame;
            int active = 0;
            foreach (GameObject go in shown) if (go.activeSelf) active++;
            // Exactly one object is active on every frame, so the screens never overlap or leave a
            // gap.
            Assert.Equal(1, active);
        }
        // 1.5 s counted down by fixedDeltaTime (0.02) a frame: about 75 frames each.
        Assert.Equal(new[] { 1, 76, 152, 228 }, firstFrame);
    }
}
