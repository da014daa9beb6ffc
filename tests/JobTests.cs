/*
 * Runs each job end to end: every test starts the server process and the device through DeviceRun,
 * drives the device with text commands such as tap, url, ok, yes, sleep and resume, and waits for
 * the lines both processes print. NewMember and ReinstalledMember build the common starting
 * states, and Call sends a page command in its appcall URL form and returns the callback line.
 * Each wait moves past the line it found, so waits must follow the order in which lines are shown,
 * and a wait that finds nothing within 30 seconds throws. Disposing the run kills both processes
 * and deletes the certificate and data folders.
 */
using System;
using System.IO;
using System.Linq;
using Domain;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The program's jobs, each run from the device start against the stand-in server, as a user
    /// would run it.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// Prefix of the contents pages the device loads. Waits compare it inside whole [webview]
        /// lines, so the trailing slash matters, as in Contents + "mypage/top".
        /// </summary>
        const string Contents = "http://ouji2.ja.romance-apps.example/";
        /// <summary>
        /// The server logs each request as method then URL, cut to 100 characters, so checks such
        /// as "POST " + Torritia + name only match within that length.
        /// </summary>
        const string Torritia = "http://pf.gameplatform.example/app/";
        /// <summary>
        /// Marks the member's top page as loaded; most jobs wait for it before sending page
        /// commands.
        /// </summary>
        const string TopLoaded = "[webview] loaded " + Contents + "mypage/top?app_id=20";

        /// <summary>
        /// Starts a fresh device that presses play on the nonmember top and reaches the contents
        /// top. serverArgs go to the server's command line, e.g. "--popups 5,6".
        /// </summary>
        static DeviceRun NewMember(string serverArgs = "")
        {
            // DataFolder is still null here, so Launch makes a new data folder.
            var run = new DeviceRun(serverArgs).Launch();
            run.WaitFor("[page] NonmemberTopPage");
            run.Send("tap btn_top_play_the_game.png");
            run.WaitFor(TopLoaded);
            return run;
        }

        /// <summary>
        /// A member's device whose app data is gone, as after a reinstall; the server still knows
        /// the member by the device's identifier key.
        /// </summary>
        static DeviceRun ReinstalledMember()
        {
            var run = NewMember();
            run.Quit();
            // Only the files folder goes, so cookies.json and anything else at the top of the data
            // folder stay. Quit waits for the process to exit first, so nothing writes into the
            // folder while it is deleted.
            Directory.Delete(Path.Combine(run.DataFolder, "files"), true);
            // newDevice is false, so the device starts again on the same data folder.
            run.Launch();
            run.WaitFor("[page] NonmemberTopPage");
            return run;
        }

        /// <summary>
        /// Runs a page command and returns the callback script that went back into the page.
        /// </summary>
        static string Call(DeviceRun run, string command, string parameters = "{}")
        {
            // The callback name is the command with slashes turned to underscores, e.g. "bgm/play"
            // gives cb_bgm_play, so each command has its own name to wait for.
            var callback = "cb_" + command.Replace("/", "_");
            // The parameters are URL-escaped so that JSON braces and quotes survive inside the
            // query.
            run.Send($"url appcall://{command}?params={Uri.EscapeDataString(parameters)}&callback={callback}");
            // The callback name is waited for in quotes, as the answering script carries it. Two
            // calls of the same command find their answers in turn, because each wait moves past
            // the line it found.
            return run.WaitFor($"'{callback}'");
        }

        [Fact]
        public void Job01_StartShowsTheIntroThenTheTopPageToANewPlayer()
        {
            // A device with no data yet shows the intro movie first and then the nonmember top, in
            // the order of these waits.
            using (var run = new DeviceRun().Launch())
            {
                run.WaitFor("[page] IntroductionMoviePage");
                run.WaitFor("[video] start Movie/opmv.mp4");
                run.WaitFor("[page] NonmemberTopPage");
                // ServerLines holds every line since the server started, so these checks do not
                // depend on when the requests were made.
                Assert.Contains(run.ServerLines, l => l.Contains("appVersionCheck"));
                Assert.Contains(run.ServerLines, l => l.Contains("recovery_confirm_request"));
            }
        }

        [Fact]
        public void Job01_UpdateDialogsFollowTheServersVersion()
        {
            // With the server's latest version at 3.0 and update type 1, OK opens the store and
            // the same dialog then comes back, so that type leaves no way past it.
            using (var run = new DeviceRun("--latest-version 3.0 --update-type 1").Launch())
            {
                run.WaitFor("[dialog] アップデートがあります。");
                run.Send("ok");
                run.WaitFor("[browser] market://details");
                run.WaitFor("[dialog] アップデートがあります。");
            }
            // Update type 2 also offers 後で (later). In two-button dialogs the labels read
            // [first|second] and no picks the first, so here the start goes on to the intro.
            using (var run = new DeviceRun("--latest-version 3.0 --update-type 2").Launch())
            {
                run.WaitFor("[後で|アップデート]");
                run.Send("no");
                run.WaitFor("[page] IntroductionMoviePage");
            }
        }

        [Fact]
        public void Job02_NewGameMakesAMemberWhoComesBackToTheContentsPage()
        {
            using (var run = NewMember())
            {
                // NewMember already pressed play, so gameStartRequest must have been posted and
                // the GameSetting preference written.
                Assert.Contains(run.ServerLines, l => l.Contains("POST " + Torritia + "gameStartRequest"));
                // Contains on the name list compares whole names, so the file must be named
                // GameSetting with no extension.
                Assert.Contains("GameSetting", Directory.GetFiles(Path.Combine(run.DataFolder, "files/Preference")).Select(Path.GetFileName));

                // A relaunch on the same data folder must go to the contents page. Launch makes a
                // new output for the device, whose line index starts again at 0.
                run.Launch();
                run.WaitFor("[page] ContentsPage");
                Assert.DoesNotContain(run.Since(), l => l.Contains("IntroductionMoviePage"));
            }
        }

        [Fact]
        public void Job03_RestoreBringsBackTheMemberTheServerKeepsForThisDevice()
        {
            using (var run = ReinstalledMember())
            {
                // The restore button asks first; yes posts recovery_request and ends on the
                // contents page with the member's top loaded.
                run.Send("tap btn_top_restore_data.png");
                // Dialog lines read "[dialog] title / message [buttons]", so two spaces before the
                // slash mean an empty title.
                run.WaitFor("[dialog]  / データを復旧します。");
                run.Send("yes");
                run.WaitFor("[page] ContentsPage");
                run.WaitFor(TopLoaded);
                Assert.Contains(run.ServerLines, l => l.Contains("POST " + Torritia + "recovery_request"));
            }
        }

        [Fact]
        public void Job03_PlayWithRecoveryDataAsksBeforeStartingAgain()
        {
            using (var run = ReinstalledMember())
            {
                // Pressing play instead of restore on a device the server still knows offers a
                // choice. No picks 初めからスタート (start from the beginning), which asks once more
                // before the data is reset.
                run.Send("tap btn_top_play_the_game.png");
                run.WaitFor("[初めからスタート|データ復旧]");
                run.Send("no");
                run.WaitFor("[dialog]  / データが初期化されます。");
                run.Send("yes");
                run.WaitFor(TopLoaded);
                // There are two gameStartRequest lines: one from NewMember before the data was
                // deleted and one from this new start.
                Assert.Equal(2, run.ServerLines.Count(l => l.Contains("gameStartRequest")));
            }
        }

        [Fact]
        public void Job04_TransferWithACodeTheServerIssued()
        {
            using (var run = NewMember())
            {
                // Opening transferTop as the member makes the page show its code. For a line
                // ending in Transfer code: ABC" the split leaves ABC" and Trim removes the quote,
                // giving ABC.
                run.Send($"url {Torritia}transferTop?app_id=20");
                var code = run.WaitFor("\"Transfer code: ").Split("Transfer code: ").Last().Trim('"');

                // newDevice gives a new data folder, as a second phone would have; the first
                // folder stays until Dispose.
                run.Launch(newDevice: true);
                run.WaitFor("[page] NonmemberTopPage");
                run.Send("tap btn_top_transfer.png");
                run.WaitFor("[page] TransferPage");
                // Leaving the transfer page with back and entering it again must still reach the
                // same page and its form.
                run.Send("back");
                run.WaitFor("[page] NonmemberTopPage");
                run.Send("tap btn_top_transfer.png");
                run.WaitFor("[page] TransferPage");
                run.WaitFor("[webview] loaded " + Torritia + "transferStartRequest");
                // Each attempt is sent as a transferStartRequest URL. A wrong code gives 認証エラー
                // (authentication error), and after yes the form loads again.
                run.Send($"url {Torritia}transferStartRequest?app_id=20&transfer_code=wrong");
                run.WaitFor("[dialog] 認証エラー");
                run.Send("yes");
                run.WaitFor("[webview] loaded " + Torritia + "transferStartRequest");
                // The issued code passes with 認証成功 (authentication success). After ok the
                // UserBaseInfo file must hold 100001, the same number Job08 sends as sns_id.
                run.Send($"url {Torritia}transferStartRequest?app_id=20&transfer_code={code}");
                run.WaitFor("[dialog] 認証成功");
                run.Send("ok");
                run.WaitFor("[page] ContentsPage");
                Assert.Contains("100001", File.ReadAllText(Path.Combine(run.DataFolder, "files/Preference/UserBaseInfo")));
            }
        }

        [Fact]
        public void Job05_ServiceCheckMessageEndsTheAppWhenItSaysSo()
        {
            // Service status 2 shows the message with a single 終了する (quit) button, and ok must end
            // the process within the 5 seconds HasExited allows.
            using (var run = new DeviceRun("--service-status 2 --service-message down").Launch())
            {
                run.WaitFor("[page] NonmemberTopPage");
                run.Send("tap btn_top_play_the_game.png");
                run.WaitFor("[dialog] お知らせ / down [終了する]");
                run.Send("ok");
                run.WaitFor("[app] exit");
                Assert.True(run.HasExited(5000));
            }
        }

        [Fact]
        public void Job05_WarningAndMaintenanceMessages()
        {
            // Status 3 shows the message with OK and lets play go on; the same dialog must come
            // back after sleep and resume.
            using (var run = new DeviceRun("--service-status 3 --service-message soon").Launch())
            {
                run.WaitFor("[page] NonmemberTopPage");
                run.Send("tap btn_top_play_the_game.png");
                run.WaitFor("[dialog] お知らせ / soon [OK]");
                run.Send("ok");
                run.WaitFor(TopLoaded);
                run.Send("sleep");
                run.Send("resume");
                run.WaitFor("[dialog] お知らせ / soon [OK]");
            }
            // With --maintenance 1 the play button gives the maintenance notice, and no
            // gameStartRequest may reach the server.
            using (var run = new DeviceRun("--maintenance 1").Launch())
            {
                run.WaitFor("[page] NonmemberTopPage");
                run.Send("tap btn_top_play_the_game.png");
                run.WaitFor("[dialog] メンテナンスのお知らせ");
                Assert.DoesNotContain(run.ServerLines, l => l.Contains("gameStartRequest"));
            }
        }

        [Fact]
        public void Job06_EveryJsApiCommandAnswersThePage()
        {
            using (var run = NewMember())
            {
                // Each command is paired with parameters it accepts, and each must answer with
                // NativeApi.success. Item ids are built from the program's AppSettings.ProductId,
                // so they follow it.
                var commands = new[]
                {
                    ("productitem/loaddetails", $"{{\"itemList\":[\"{AppSettings.ProductId}.item001\"]}}"),
                    ("bgm/play", "{\"audioName\":\"bgm02\",\"volume\":0.5}"),
                    ("bgm/setvolume", "{\"volume\":0.3}"),
                    ("bgm/stop", "{\"fadeOut\":false}"),
                    ("se/play", "{\"audioName\":\"se01\"}"),
                    ("se/setvolume", "{\"volume\":0.5}"),
                    ("se/stop", "{}"),
                    ("voice/play", "{\"voiceName\":\"v01\"}"),
                    ("voice/setvolume", "{\"volume\":0.5}"),
                    ("voice/stop", "{}"),
                    ("resource/download", $"{{\"fileList\":[{{\"path\":\"{Contents}audio/voice/v02.m4a\",\"version\":1}}]}}"),
                    ("browser/launch", "{\"linkUrl\":\"http://example.com/\"}"),
                    ("movie/play", "{\"movie_type\":1}"),
                    ("localnotification/set", "{\"message\":\"m\",\"type\":3,\"delay\":60}"),
                    ("localnotification/cancel", "{\"type\":3}"),
                    ("useroption/notify", "{}"),
                    ("notificationsetting/change", "{\"enable\":true}"),
                    ("location/register", "{}"),
                    ("support/open", "{}"),
                    ("advertisingadjust/trackevent", "{\"token\":\"tok\"}"),
                    ("cache/clear", "{}"),
                    ("image/save", $"{{\"image_url\":\"{Contents}x.png\"}}"),
                };
                // Calls run one after another, and each waits for its own callback before the next
                // command is sent.
                foreach (var (command, parameters) in commands)
                {
                    Assert.Contains("NativeApi.success(", Call(run, command, parameters));
                }
                // This wait starts after the image/save callback line, so the save dialog must
                // come after it.
                run.WaitFor("[dialog]  / 画像の保存が完了しました。");

                // An unknown command goes to NativeApi.error with the whole URL, and the quote in
                // it's must come back behind a backslash so the script string stays closed.
                run.Send("url appcall://no/such?q=it's&callback=cb_quote");
                Assert.Contains("NativeApi.error('appcall://no/such?q=it\\'s", run.WaitFor("'cb_quote'"));
                // A linkUrl that is no URL, and se/play with no audioName, both answer with code
                // 201 and an empty last argument.
                Assert.Contains(", 201, ''", Call(run, "browser/launch", "{\"linkUrl\":\"no url\"}"));
                Assert.Contains(", 201, ''", Call(run, "se/play", "{\"volume\":0.5}"));
            }
        }

        [Fact]
        public void Job07_LinkApiOpensBrowserSchemeAndApplicationAndSavesImages()
        {
            using (var run = NewMember())
            {
                // Each link:app_control@ URL names an action and takes the text after = as its
                // argument. Browser, URL scheme and application launches all show as [browser]
                // lines carrying that argument.
                run.Send("url link:app_control@browser_launch=http://example.com/a");
                run.WaitFor("[browser] http://example.com/a");
                run.Send("url link:app_control@url_scheme_launch=otherapp://open");
                run.WaitFor("[browser] otherapp://open");
                run.Send("url link:app_control@launch_application=http://example.com/app");
                run.WaitFor("[browser] http://example.com/app");
                run.Send($"url link:app_control@save_image={Contents}saved.png");
                var saved = run.WaitFor("[file] saved file://").Split("file://").Last();
                Assert.True(File.Exists(saved));
            }
        }

        [Fact]
        public void Job08_PurchaseTheStoreDoesNotSellShowsTheCancel()
        {
            using (var run = NewMember())
            {
                // A charge request for list 1 starts a store purchase of ProductId.item001, which
                // the test expects the store to cancel. It must end in the cancel dialog and then,
                // after ok, load the age-confirm page for sns_id 100001.
                run.Send($"url http://torritia/charge/chargeRequest?u_charge_info_id=c1&sns_id=100001&list_id=1&call_back={Uri.EscapeDataString(Contents + "mypage/top")}");
                run.WaitFor("[loading] show");
                run.WaitFor($"[billing] buy {AppSettings.ProductId}.item001");
                run.WaitFor("[billing] cancelled");
                run.WaitFor("[dialog]  / 購入がキャンセルされました。");
                run.Send("ok");
                run.WaitFor("[webview] loaded http://pf.gameplatform.example/payment/confirm_charge_age?app_id=20&sns_id=100001");
                // charge_start_history must have reached the server even though the purchase was
                // cancelled.
                Assert.Contains(run.ServerLines, l => l.Contains("charge_start_history"));
            }
        }

        [Fact]
        public void Job09_PopupBannersShowOneByOneThenTheTopPage()
        {
            using (var run = NewMember("--popups 5,6"))
            {
                // On this relaunch the server lists ids 5 and 6, so banner 5 shows first; each
                // btn_close moves on to the next banner, then to the top.
                run.Launch();
                run.WaitFor("[webview] loaded " + Contents + "popup/banner?pop_up_id=5");
                run.Send("tap btn_close.png");
                run.WaitFor("[webview] loaded " + Contents + "popup/banner?pop_up_id=6");
                run.Send("tap btn_close.png");
                run.WaitFor(TopLoaded);

                run.Launch();
                run.WaitFor(TopLoaded);
                // Neither the device lines since the top loaded nor the server's last three lines
                // may mention popup/banner, so closed banners must not show again on the next
                // launch.
                Assert.DoesNotContain(run.Since().Concat(run.ServerLines.Skip(run.ServerLines.Count() - 3)), l => l.Contains("popup/banner"));
            }
        }

        [Fact]
        public void Job10_FooterAndSupportMenu()
        {
            using (var run = NewMember())
            {
                run.Send("tap btn_footer_help.png");
                run.WaitFor("[webview] loaded " + Contents + "page/help");
                run.Send("tap btn_footer_back.png");
                run.WaitFor(TopLoaded);
                run.Send("tap btn_footer_reload.png");
                run.WaitFor(TopLoaded);
                run.Send("tap btn_footer_contact.png");
                run.WaitFor("[js] UiNativeCooperation.openContactWindow(");

                // Opening the support menu prints no line to wait for, so the test sleeps a second
                // before tapping inside it.
                run.Send("tap btn_footer_support.png");
                System.Threading.Thread.Sleep(1000);
                run.Send("tap btn_support_cache_clear.png");
                run.WaitFor("[dialog]  / キャッシュ削除した場合");
                // Yes confirms the cache clearing, and ok closes the 削除完了 (deletion complete)
                // dialog before the movie button is tapped.
                run.Send("yes");
                run.WaitFor("[dialog] 削除完了");
                run.Send("ok");
                run.Send("tap btn_support_movie.png");
                run.WaitFor("[video] start Movie/opmv.mp4");
                run.WaitFor("[video] stop");
                run.Send("tap btn_footer_support.png");
                System.Threading.Thread.Sleep(1000);
                run.Send("tap btn_support_transfer.png");
                run.WaitFor("[webview] loaded " + Torritia + "transferTop");

                // One footer button in the JSON that footer/order takes. The {0} to {3} marks are
                // filled by Replace, not string.Format, because the JSON's own braces would be
                // read as format items.
                var button = "{\"sort_number\":{0},\"enable_flag\":1,\"image\":{\"file_name\":\"{1}\",\"update_at\":\"1\"},\"active_image\":{\"file_name\":\"\",\"update_at\":\"\"},\"inactive_image\":{\"file_name\":\"\",\"update_at\":\"\"},\"action\":{\"command\":\"{2}\",\"url\":\"{3}\",\"function\":\"\"}}";
                // footer(n) makes n buttons sorted 1 to n with images new_1.png and up. Button 1
                // is a url_link to the event page, and the others reload.
                Func<int, string> footer = count => "{\"footer\":[" + string.Join(",", Enumerable.Range(1, count).Select(i => button
                    .Replace("{0}", i.ToString()).Replace("{1}", $"new_{i}.png").Replace("{2}", i == 1 ? "url_link" : "reload").Replace("{3}", i == 1 ? Contents + "event/top" : ""))) + "]}";
                // Six buttons are accepted, and the new new_1.png must then open the event page.
                Assert.Contains("NativeApi.success(", Call(run, "footer/order", footer(6)));
                run.Send("tap new_1.png");
                run.WaitFor("[webview] loaded " + Contents + "event/top");

                // Settings that are not six buttons leave the footer as it is.
                Call(run, "footer/order", footer(5).Replace("new_", "five_"));
                // new_2.png can still be tapped after the five-button order, which shows the
                // six-button footer stayed. It reloads, and the page reloaded is the event page.
                run.Send("tap new_2.png");
                run.WaitFor("[webview] loaded " + Contents + "event/top");
                // Call waits for a callback, so every line printed before it is in Shown when the
                // error check runs.
                Call(run, "useroption/notify");
                Assert.DoesNotContain(run.Shown, l => l.Contains("UNHANDLED ERROR"));
            }
        }
        [Fact]
        public void Job11_SoundPlaysPausesOnSleepAndIsDownloadedOnce()
        {
            using (var run = new DeviceRun().Launch())
            {
                // On a new device the first [media] start is the title BGM. It must play from
                // files/bgm in the data folder, which shows it was downloaded first.
                var bgm = run.WaitFor("[media] start ").Split("start ").Last();
                Assert.Equal(Path.Combine(run.DataFolder, "files/bgm/bgm01.m4a"), bgm);
                run.Send("sleep");
                run.WaitFor("[media] pause " + bgm);
                // WaitForFile polls up to 100 times at 100 ms, about ten seconds, for the resource
                // list to record bgm/bgm01.
                run.WaitForFile("files/ResourceList/ResourceListBgm", "bgm/bgm01");
                run.Send("resume");
                run.WaitFor("[media] start " + bgm);

                // The relaunch on the same folder must start the same file. The server must also
                // have seen only one request for audio/bgm/bgm01.m4a, so the file is kept between
                // launches.
                run.Launch();
                run.WaitFor("[media] start " + bgm);
                Assert.Single(run.ServerLines, l => l.Contains("audio/bgm/bgm01.m4a"));

                run.Send("tap btn_top_play_the_game.png");
                run.WaitFor(TopLoaded);
                Call(run, "se/play", "{\"audioName\":\"se01\"}");
                // bgmVolume 50 on a voice lowers the BGM to 0.5, which the device prints as a
                // volume line for the BGM file.
                Call(run, "voice/play", "{\"voiceName\":\"v01\",\"bgmVolume\":50}");
                Assert.Contains("[media] volume 0.5 " + bgm, run.Shown);
                Assert.Contains(run.Shown, l => l.EndsWith("files/se/se01.m4a") && l.StartsWith("[media] start"));
                Assert.Contains("[media] start " + Path.Combine(run.DataFolder, "files/voice/v01.m4a"), run.Shown);
                // With fadeOut true the BGM must still end in a stop line once the fade is over.
                Call(run, "bgm/stop", "{\"fadeOut\":true}");
                run.WaitFor("[media] stop " + bgm);

                // The next track fades from its own volume, not from where the last fade ended.
                Call(run, "bgm/play", "{\"audioName\":\"bgm02\"}");
                // Counting the lines here keeps bgm01's fade out of the count below, so only
                // bgm02's fade is counted.
                var played = run.Shown.Count();
                Call(run, "bgm/stop", "{\"fadeOut\":true}");
                run.WaitFor("[media] stop " + Path.Combine(run.DataFolder, "files/bgm/bgm02.m4a"));
                Assert.True(run.Shown.Skip(played).Count(l => l.StartsWith("[media] volume")) > 50);
            }
        }

        [Fact]
        public void Job11_SilentModePausesTheSoundUntilItEnds()
        {
            using (var run = NewMember())
            {
                var bgm = Path.Combine(run.DataFolder, "files/bgm/bgm01.m4a");
                // Silent mode pauses the BGM. The bgm, se and voice play commands after it must
                // still answer, yet start nothing, until silent off starts the BGM again.
                run.Send("silent on");
                run.WaitFor("[media] pause " + bgm);
                // Lines shown up to here are skipped, so only starts during silent mode are
                // checked.
                var silent = run.Shown.Count();
                Call(run, "bgm/play", "{\"audioName\":\"bgm01\"}");
                Call(run, "se/play", "{\"audioName\":\"se01\"}");
                Assert.Contains("NativeApi.success(", Call(run, "voice/play", "{\"voiceName\":\"v01\"}"));
                Assert.DoesNotContain(run.Shown.Skip(silent), l => l.StartsWith("[media] start"));
                run.Send("silent off");
                run.WaitFor("[media] start " + bgm);
            }
        }

        [Fact]
        public void Job12_MoviesPlayAndTheBgmComesBack()
        {
            using (var run = new DeviceRun().Launch())
            {
                run.WaitFor("[video] start Movie/opmv.mp4");
                run.WaitFor("[page] NonmemberTopPage");
                run.Send("tap btn_top_play_the_game.png");
                run.WaitFor(TopLoaded);

                // movie_type 1 plays Movie/opmv.mp4. It pauses on sleep and starts again on
                // resume, and after stop and release the BGM from the data folder must start
                // again.
                Call(run, "movie/play", "{\"movie_type\":1}");
                run.Send("sleep");
                run.WaitFor("[video] pause Movie/opmv.mp4");
                run.Send("resume");
                run.WaitFor("[video] start Movie/opmv.mp4");
                run.WaitFor("[video] stop");
                run.WaitFor("[video] release Movie/opmv.mp4");
                run.WaitFor("[media] start " + Path.Combine(run.DataFolder, "files/bgm/bgm01.m4a"));
                // movie_type 2 must answer with NativeApi.error.
                Assert.Contains("NativeApi.error(", Call(run, "movie/play", "{\"movie_type\":2}"));
            }
        }

        [Fact]
        public void Job13_PushMessagesAndTheDeviceToken()
        {
            using (var run = NewMember())
            {
                // The device token reaches the server as a set_device_token query; the wait reads
                // the server's lines, not the device's.
                run.WaitForServer("nativeapp/set_device_token?device_token_id=");
                // A push prints a line ending in ": hello" and then a dialog with the message and
                // OK.
                run.Send("push hello");
                run.WaitFor(": hello");
                run.WaitFor("[dialog]  / hello [OK]");
                run.Send("ok");

                // A pending notification, and a push sent after notifications are turned off, must
                // both stay unposted. Even after alarm fires, no [notify] line may carry second or
                // pending.
                Call(run, "localnotification/set", "{\"message\":\"pending\",\"type\":2,\"delay\":60}");
                Call(run, "notificationsetting/change", "{\"enable\":false}");
                run.Send("push second");
                run.Send("alarm");
                Call(run, "useroption/notify");
                Assert.DoesNotContain(run.Shown, l => l.StartsWith("[notify]") && (l.Contains("second") || l.Contains("pending")));
            }
        }

        [Fact]
        public void Job14_LocalNotificationsAreSetCancelledAndPosted()
        {
            using (var run = NewMember())
            {
                Call(run, "localnotification/set", "{\"message\":\"later\",\"type\":2,\"delay\":60}");
                Call(run, "localnotification/set", "{\"message\":\"never\",\"type\":4,\"delay\":60}");
                // Cancelling by type 4 removes never, so alarm posts only later.
                Call(run, "localnotification/cancel", "{\"type\":4}");
                run.Send("alarm");
                run.WaitFor(": later");
                // The useroption/notify round trip gives the device time to print any [notify]
                // line before the check.
                Call(run, "useroption/notify");
                Assert.DoesNotContain(run.Shown, l => l.StartsWith("[notify]") && l.Contains("never"));
            }
        }

        [Fact]
        public void Job14_NotificationsAreSetWithinSevenDaysByDateOrDateTime()
        {
            using (var run = NewMember())
            {
                var tomorrow = DateTime.Today.AddDays(1);
                // A date alone sets the alarm for 10:00:00 that day, so tomorrow's yyyyMMdd gives
                // tomorrow at 10:00:00.
                Call(run, "localnotification/set", $"{{\"message\":\"m\",\"type\":5,\"date\":\"{tomorrow:yyyyMMdd}\"}}");
                Assert.Contains($"[alarm] set 5 at {tomorrow:yyyy-MM-dd} 10:00:00", run.Shown);
                var soon = DateTime.Now.AddHours(2);
                // A datetime in yyyyMMddHHmmss is used to the second.
                Call(run, "localnotification/set", $"{{\"message\":\"m\",\"type\":6,\"datetime\":\"{soon:yyyyMMddHHmmss}\"}}");
                Assert.Contains($"[alarm] set 6 at {soon:yyyy-MM-dd HH:mm:ss}", run.Shown);

                // Ten days ahead and yesterday both fall outside the seven days from now and set
                // no alarm. A date in another form answers 201 and also sets none.
                Call(run, "localnotification/set", $"{{\"message\":\"m\",\"type\":7,\"date\":\"{DateTime.Today.AddDays(10):yyyyMMdd}\"}}");
                Call(run, "localnotification/set", $"{{\"message\":\"m\",\"type\":8,\"datetime\":\"{DateTime.Now.AddDays(-1):yyyyMMddHHmmss}\"}}");
                Assert.Contains(", 201, ''", Call(run, "localnotification/set", "{\"message\":\"m\",\"type\":9,\"date\":\"2026-1-1\"}"));
                Assert.DoesNotContain(run.Shown, l => l.StartsWith("[alarm] set 7") || l.StartsWith("[alarm] set 8") || l.StartsWith("[alarm] set 9"));
            }
        }

        [Fact]
        public void Job15_AdMeasurementEventsAndTheLaunchUrl()
        {
            // The launch URI goes on the device's command line, and the ad measurement must
            // receive it with a slash after the host.
            using (var run = new DeviceRun().Launch($"{AppSettings.AndroidScheme}://logo?campaign=x"))
            {
                run.WaitFor($"[adjust] open url {AppSettings.AndroidScheme}://logo/?campaign=x");
                run.WaitFor("[page] NonmemberTopPage");
                run.Send("tap btn_top_play_the_game.png");
                // install_token must be sent on the first game start, before the top finishes
                // loading.
                run.WaitFor("[adjust] event install_token");
                run.WaitFor(TopLoaded);
                Assert.Contains(run.ServerLines, l => l.Contains("app/getCookie.php?terminal_key="));
                run.Send("sleep");
                run.Send("resume");
                // Resuming after sleep must send wakeup_token.
                run.WaitFor("[adjust] event wakeup_token");
            }
        }

        [Fact]
        public void Job15_TheInstallEventIsSentOnce()
        {
            using (var run = NewMember())
            {
                run.Send("sleep");
                // Sleep writes the flags with IsTruckInstalled true, and the text is kept to
                // compare after the next session.
                var flags = run.WaitForFile("files/Preference/AdvertisingFlag", "\"IsTruckInstalled\":true");
                run.Quit();

                // A later session that never loads the flags keeps them when it sleeps.
                var flagsFile = Path.Combine(run.DataFolder, "files/Preference/AdvertisingFlag");
                // The write time lets the wait below tell a new write from the file already there.
                var saved = File.GetLastWriteTimeUtc(flagsFile);
                run.Launch();
                run.WaitFor("[page] ContentsPage");
                run.Send("sleep");
                // SpinUntil waits up to 10 seconds for a new write whose text ends in }, so a
                // half-written file is not compared.
                System.Threading.SpinWait.SpinUntil(() => File.GetLastWriteTimeUtc(flagsFile) != saved && File.ReadAllText(flagsFile).EndsWith("}"), 10000);
                Assert.Equal(flags, File.ReadAllText(flagsFile));
                run.Quit();
                // Removing only UserBaseInfo and GameSetting brings back the nonmember top while
                // AdvertisingFlag stays. Restoring the data must then not send install_token
                // again, and Shown holds only this launch's lines because each Launch makes a new
                // output.
                File.Delete(Path.Combine(run.DataFolder, "files/Preference/UserBaseInfo"));
                File.Delete(Path.Combine(run.DataFolder, "files/Preference/GameSetting"));
                run.Launch();
                run.WaitFor("[page] NonmemberTopPage");
                run.Send("tap btn_top_restore_data.png");
                run.WaitFor("[dialog]  / データを復旧します。");
                run.Send("yes");
                run.WaitFor(TopLoaded);
                Assert.DoesNotContain(run.Shown, l => l.Contains("install_token"));
            }
        }

        [Fact]
        public void Job16_SleepSavesAndResumeNotifiesTheLaunch()
        {
            using (var run = NewMember())
            {
                // Sleep must save cookies.json at the top of the data folder, and the UserOption
                // and resource list files under files.
                run.Send("sleep");
                Assert.Contains("JSG_LOGIN_SESSION", run.WaitForFile("cookies.json", "JSG_LOGIN_SESSION"));
                Assert.Contains("IsPermitSound", run.WaitForFile("files/Preference/UserOption", "IsPermitSound"));
                Assert.Contains("bgm/bgm01", run.WaitForFile("files/ResourceList/ResourceListBgm", "bgm/bgm01"));

                // Skip moves both line indexes to the end, so the wait below needs an
                // appStartingNotify caused by this resume and not one from the start.
                run.Skip();
                run.Send("resume");
                run.WaitForServer("appStartingNotify");
            }
        }
    }
}
