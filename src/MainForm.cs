/*
 * The launcher's one window. It loads Settings from the launcher's folder, shows its few texts in
 * ui_lang (or lang when that is empty), paints its face in Pal's colours, runs the Click of the Btn
 * under the mouse, starts the game client from Play and checks the login server once on opening.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
namespace EvbeLia {
    internal class MainForm : Form {
        public static readonly string[] UiLangs={"en","ru","es","pt","zh"};
        // Play, server online, server offline, game client not found; one row for each of UiLangs.
        static readonly string[][] Texts={
            new[]{"Play","Server online","Server offline","Game client not found:"},
            new[]{"Играть","Сервер онлайн","Сервер офлайн","Клиент игры не найден:"},
            new[]{"Jugar","Servidor en línea","Servidor fuera de línea","No se encontró el cliente del juego:"},
            new[]{"Jogar","Servidor online","Servidor offline","Cliente do jogo não encontrado:"},
            new[]{"开始游戏","服务器在线","服务器离线","未找到游戏客户端:"}};
        public Settings S;
        public string Dir, Msg;
        public string[] T;
        public List<Btn> Btns=new List<Btn>();
        public bool? Online;
        public Thread Check;
        public MainForm(string dir){
            Dir=dir;S=new Settings(dir);
            T=Texts[Array.IndexOf(UiLangs,S.UiLang.Length>0?S.UiLang:S.Lang)];
            Text="DorveLor Launcher";ClientSize=new Size(560,300);BackColor=Pal.Bg;DoubleBuffered=true;
            Btns.Add(new Btn{R=new Rectangle(380,236,160,44),Text=T[0],Click=Play});
        }
        void Play(){
            string p=Path.Combine(Dir,S.Exe);
            Msg=File.Exists(p)?null:T[3]+" "+p;Invalidate();
            if(Msg==null)Process.Start(new ProcessStartInfo(p){WorkingDirectory=Path.GetDirectoryName(p),UseShellExecute=false});
        }
        protected override void OnLoad(EventArgs e){
            base.OnLoad(e);
            if(S.StatusHost=="off")return;
            // One connect off the UI thread; the result is painted once it is known.
            Check=new Thread(()=>{
                bool ok=false;
                try{using(TcpClient c=new TcpClient())ok=c.ConnectAsync(S.StatusHost,S.StatusPort).Wait(3000);}catch{}
                Online=ok;
                try{BeginInvoke((Action)Invalidate);}catch{}
            }){IsBackground=true};
            Check.Start();
        }
        protected override void OnMouseClick(MouseEventArgs e){
            base.OnMouseClick(e);
            foreach(Btn b in Btns)if(b.Visible&&b.Enabled&&b.Click!=null&&b.R.Contains(e.Location))b.Click();
        }
        protected override void OnPaint(PaintEventArgs e){
            Graphics g=e.Graphics;int w=ClientSize.Width;
            using(LinearGradientBrush h=new LinearGradientBrush(new Rectangle(0,0,w,80),Pal.Title1,Pal.Title2,90f))g.FillRectangle(h,0,0,w,80);
            using(Pen p=new Pen(Pal.Frame))g.DrawLine(p,0,80,w,80);
            using(Font f=new Font(Font.FontFamily,18,FontStyle.Bold))TextRenderer.DrawText(g,Text,f,new Point(20,14),Pal.White);
            TextRenderer.DrawText(g,S.Subtitle,Font,new Point(22,52),Pal.Sand);
            if(Online!=null)TextRenderer.DrawText(g,T[Online.Value?1:2],Font,new Point(20,100),Online.Value?Pal.Ok:Pal.Err);
            if(Msg!=null)TextRenderer.DrawText(g,Msg,Font,new Rectangle(20,130,w-40,90),Pal.Err,TextFormatFlags.WordBreak);
            foreach(Btn b in Btns){
                if(!b.Visible)continue;
                using(LinearGradientBrush br=new LinearGradientBrush(b.R,Pal.Btn1,Pal.Btn2,90f))g.FillRectangle(br,b.R);
                using(Pen p=new Pen(b.Enabled?Pal.FrameLt:Pal.Line))g.DrawRectangle(p,b.R);
                TextRenderer.DrawText(g,b.Text,Font,b.R,b.Enabled?Pal.White:Pal.Muted,TextFormatFlags.HorizontalCenter|TextFormatFlags.VerticalCenter);
            }
        }
    }
}
