/*
 * Tests of the launcher's jobs: Settings' reading and saving rules, Url, and the window's start,
 * texts, buttons, Play and server status. Tests that open the window need a display.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;
namespace EvbeLia {
    /// <summary>
    /// Each test gets a fresh folder with an optional launcher.ini, then checks Settings through
    /// its constructor, Save and Url, and MainForm through its constructor, painting, Btns, Play
    /// and the status thread. F exposes the protected mouse click so a test can press a point
    /// without a real mouse. Status shows the window so OnLoad starts the check, then joins that
    /// thread before reading Online.
    /// </summary>
    public class LauncherTests {
        class F : MainForm {
            public F(string dir):base(dir){}
            /// <summary>
            /// Sends one left click at (x,y) through OnMouseClick, so the same Btns hit test runs
            /// as for a user's click.
            /// </summary>
            public void Tap(int x,int y){OnMouseClick(new MouseEventArgs(MouseButtons.Left,1,x,y,0));}
        }
        /// <summary>
        /// A GUID-named folder keeps tests from sharing files; a null ini writes no launcher.ini,
        /// while "" writes an empty one.
        /// </summary>
        static string Dir(string ini=null){
            string d=Path.Combine(Path.GetTempPath(),Guid.NewGuid().ToString("N"));Directory.CreateDirectory(d);
            if(ini!=null)File.WriteAllText(Path.Combine(d,"launcher.ini"),ini);
            return d;
        }

        [Fact]
        public void ReadsLauncherIniByItsRules(){
            // Lines starting with ; or # after spaces are skipped, so Exe keeps its default; keys
            // are trimmed and case-insensitive, language values are lowered, patches split on
            // commas and add up over lines, and a later subtitle replaces an earlier one.
            Settings s=new Settings(Dir("; exe=a\n  # exe=b\nBASE_URL = http://h/a?x=1\nLang=RU\nUi_Lang=Es\nstatus_port=2107\npatches=A, b\npatches=c\nsubtitle=one\nsubtitle=two\n"));
            Assert.Equal(@"system\L2.exe",s.Exe);Assert.Equal("http://h/a?x=1",s.BaseUrl);Assert.Equal("ru",s.Lang);Assert.Equal("es",s.UiLang);
            Assert.Equal(2107,s.StatusPort);Assert.Equal(new[]{"a","b","c"},s.Patches);Assert.Equal("two",s.Subtitle);
        }

        [Fact]
        public void BadValuesKeepTheDefaults(){
            // Unknown languages, an empty host, port 70000 (above 65535) or "x", and lines with no
            // key or no '=' all leave the defaults, yet an empty patches= still sets PatchesSet
            // with an empty list.
            Settings s=new Settings(Dir("lang=de\nui_lang=fr\nstatus_host=\nstatus_port=70000\nstatus_port=x\n=v\nsubtitle\npatches=\n"));
            Assert.Equal("en",s.Lang);Assert.Equal("",s.UiLang);Assert.Equal("203.0.113.10",s.StatusHost);Assert.Equal(2106,s.StatusPort);
            Assert.Equal("INTERLUDE · PTS · X3",s.Subtitle);Assert.True(s.PatchesSet);Assert.Empty(s.Patches);
        }

        [Fact]
        public void UpdaterIniIsReadButLauncherIniWritten(){
            // Without launcher.ini the old file is read; after Save, launcher.ini exists and wins,
            // so the later change to updater.ini is not seen.
            string d=Dir(), old=Path.Combine(d,"updater.ini");File.WriteAllText(old,"exe=old.exe\n");
            Settings s=new Settings(d);Assert.Equal("old.exe",s.Exe);
            s.Save();File.WriteAllText(old,"exe=other.exe\n");
            Assert.Equal("old.exe",new Settings(d).Exe);
        }

        [Fact]
        public void SaveWritesCommentsWithoutBomAndPatchesOnlyWhenSet(){
            string d=Dir(), ini=Path.Combine(d,"launcher.ini");
            Settings s=new Settings(d);
            // A leading ';' rather than the UTF-8 BOM bytes shows the constructor wrote the file
            // without a BOM.
            Assert.Equal((byte)';',File.ReadAllBytes(ini)[0]);
            Assert.Contains("; подпись под логотипом",File.ReadAllText(ini));Assert.DoesNotContain("patches=",File.ReadAllText(ini));
            s.Patches.Add("x");s.PatchesSet=true;s.Save();
            Assert.Equal(new[]{"x"},new Settings(d).Patches);
            // Saving into a folder that does not exist must not throw.
            new Settings(Path.Combine(d,"missing")).Save();
        }

        [Fact]
        public void UrlUsesBaseOrDefaultAndEscapesTheAsset(){
            Settings s=new Settings(Dir("base_url=http://h/files/\n"));
            Assert.Equal("http://h/files/a%20b.zip",s.Url("a b.zip"));
            // With an empty base the default is used, and '/' is escaped to %2F, so the asset
            // stays one path segment.
            s.BaseUrl="";Assert.Equal(Settings.DefaultUrl+"/x%2Fy",s.Url("x/y"));
        }

        [Fact]
        public void FirstStartWritesDefaultsAndTheWindowPaintsInPal(){
            string d=Dir(), ini=Path.Combine(d,"launcher.ini");
            new MainForm(d).Dispose();
            Assert.StartsWith("; DorveLor Launcher",File.ReadAllText(ini));Assert.Contains("\nstatus_host=203.0.113.10\n",File.ReadAllText(ini));
            // Appended after the default line, this later value wins and stops OnLoad from
            // starting the status thread.
            File.AppendAllText(ini,"status_host=off\n");
            using(MainForm f=new MainForm(d)){
                f.Show();Bitmap b=new Bitmap(f.Width,f.Height);f.DrawToBitmap(b,new Rectangle(Point.Empty,b.Size));
                Assert.Equal(Pal.Bg,b.GetPixel(5,200));Assert.Equal(Pal.Title1,b.GetPixel(300,0));Assert.Equal(Pal.Frame,b.GetPixel(300,80));
            }
        }

        [Fact]
        public void TextsFollowUiLangElseLang(){
            Assert.Equal("Играть",new MainForm(Dir("ui_lang=ru\n")).Btns[0].Text);
            Assert.Equal("Играть",new MainForm(Dir("lang=ru\n")).Btns[0].Text);
            // ui_lang is preferred over lang when both are set.
            Assert.Equal("Jugar",new MainForm(Dir("lang=ru\nui_lang=es\n")).Btns[0].Text);
        }

        [Fact]
        public void OnlyAVisibleEnabledBtnUnderTheMouseRunsItsClick(){
            int n=0;F f=new F(Dir(""));f.Btns.Clear();
            f.Btns.Add(new Btn{R=new Rectangle(0,0,10,10),Visible=false,Click=()=>n++});
            f.Btns.Add(new Btn{R=new Rectangle(20,0,10,10),Enabled=false,Click=()=>n++});
            f.Btns.Add(new Btn{R=new Rectangle(40,0,10,10),Click=()=>n++});
            // These press the hidden button, the disabled one and empty space; only (45,5) falls
            // inside the third.
            f.Tap(5,5);f.Tap(25,5);f.Tap(60,5);Assert.Equal(0,n);
            f.Tap(45,5);Assert.Equal(1,n);
        }

        [Fact]
        public void PlayStartsTheClientInItsFolderAndAMissingOneShowsAMessage(){
            string d=Dir(""), sys=Path.Combine(d,"system"), rec=Path.Combine(sys,"started.txt");
            F f=new F(d);
            // (400,250) lies inside Play's rectangle, x 380 to 540 and y 236 to 280; with no
            // client present only the message is set.
            f.Tap(400,250);Assert.Equal("Game client not found: "+Path.Combine(d,@"system\L2.exe"),f.Msg);
            Directory.CreateDirectory(sys);File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,"system","L2.exe"),Path.Combine(sys,"L2.exe"));
            f.Tap(400,250);Assert.Null(f.Msg);
            // The process runs on its own, so this waits up to 100 polls of 100 ms for the stub's
            // file.
            for(int i=0;i<100&&!File.Exists(rec);i++)Thread.Sleep(100);
            // The stub records its current directory, which shows Play set WorkingDirectory to the
            // client's folder.
            Assert.Equal(sys,File.ReadAllText(rec));
        }

        static bool? Status(string ini){using(MainForm f=new MainForm(Dir(ini))){f.Show();if(f.Check!=null)f.Check.Join();return f.Online;}}

        [Fact]
        public void StatusIsOnlineOfflineOrNotChecked(){
            // Port 0 lets the system choose a free port; while it listens the connect succeeds,
            // and after Stop it fails.
            TcpListener l=new TcpListener(IPAddress.Loopback,0);l.Start();
            string ini="status_host=127.0.0.1\nstatus_port="+((IPEndPoint)l.LocalEndpoint).Port+"\n";
            Assert.True(Status(ini));
            l.Stop();Assert.False(Status(ini));
            Assert.Null(Status("status_host=off\n"));
        }
    }
}
