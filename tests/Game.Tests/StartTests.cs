// The start: the splash scene boots to the help comic on a new save, and to the menu once the help
// comic has been seen.
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void SplashGoesToTheHelpComicThenToTheMenu()
    {
        string save = Path.Combine(Path.GetTempPath(), "game-start-" + System.Guid.NewGuid().ToString("N"));
        string version;
        Assert.Equal("00_TheHelpSceneSpine", Program.Boot(save, out version));
        Assert.Equal(Application.version, version);

        // The help comic's IsLockedController marks comic 0 seen.
        Scenes.Add<IsLockedController>(null, "IsLocked").index = 0;
        Host.Frame();

        Assert.Equal("01_MenuScene", Program.Boot(save, out version));
        Assert.Empty(Host.Errors);
    }
}
