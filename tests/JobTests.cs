using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The program's jobs, run from the device start against the stand-in server as a user would.
    /// </summary>
    public class JobTests
    {
        [Fact]
        public void StartShowsTheIntroMovieThenTheTopPageToANewPlayer()
        {
            using (var run = new DeviceRun().Launch())
            {
                run.WaitFor("[page] IntroductionMoviePage");
                run.WaitFor("[video] start Movie/opmv.mp4");
                run.WaitFor("[page] NonmemberTopPage");
                run.WaitForServer("POST http://pf.gameplatform.example/app/recovery_confirm_request");
            }
        }

        [Fact]
        public void NewGameCreatesAMemberWhoComesBackToTheContentsPage()
        {
            using (var run = new DeviceRun().Launch())
            {
                run.WaitFor("[page] NonmemberTopPage");
                run.Send("tap btn_top_play_the_game.png");
                run.WaitFor("[page] ContentsPage");
                run.WaitFor("[webview] loaded http://ouji2.ja.romance-apps.example/mypage/top?app_id=20 \"My page\"");

                run.Launch();
                run.WaitFor("[page] ContentsPage");
                Assert.DoesNotContain(run.Since(), l => l.Contains("IntroductionMoviePage"));
            }
        }
    }
}
