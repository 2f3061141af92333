/*
 * Loads launcher settings from an ini-style key=value file when constructed, and Save rewrites the
 * whole file with explanatory comment lines. Keys are matched without regard to case, and values
 * are checked so that a bad entry keeps the field's default. Url combines the configured or
 * default base address with an escaped asset name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
namespace EvbeLia {
    internal class Settings {
        public const string DefaultUrl = "https://dorvelor.example/launcher";
        public string BaseUrl="";
        public string Lang="en";
        public string UiLang="";   // язык интерфейса лаунчера; клиент — из Lang
        public string Exe=@"system\L2.exe";
        public string Subtitle="INTERLUDE · PTS · X3";
        public string StatusHost="203.0.113.10";   // логин-сервер для индикатора «Сервер онлайн»
        public int StatusPort=2106;
        public bool PatchesSet;
        public List<string> Patches=new List<string>();
        private readonly string file;
        public Settings(string dir){
            file=Path.Combine(dir,"launcher.ini");
            // Reading falls back to updater.ini, but file always names launcher.ini, so the next
            // Save writes the settings there.
            string src=File.Exists(file)?file:Path.Combine(dir,"updater.ini");   // обратная совместимость
            // With neither file present the defaults are written out at once and parsing is
            // skipped.
            if(!File.Exists(src)){Save();return;}
            foreach(string raw in File.ReadAllLines(src,Encoding.UTF8)){
                string ln=raw.Trim();
                if(ln.Length==0||ln.StartsWith(";")||ln.StartsWith("#"))continue;
                int i=ln.IndexOf('=');
                // Lines without '=' or with an empty key are skipped; splitting at the first '='
                // lets values contain '='.
                if(i<=0)continue;
                string k=ln.Substring(0,i).Trim().ToLowerInvariant(), v=ln.Substring(i+1).Trim();
                // A repeated key overwrites earlier scalar values. Only "ru" (any case) selects
                // Russian and anything else becomes "en". ui_lang is kept only if it is listed in
                // MainForm.UiLangs. An empty status_host is ignored, and a port outside 1–65535 or
                // a non-number leaves 2106.
                if(k=="base_url")BaseUrl=v;
                else if(k=="lang")Lang=(v.ToLowerInvariant()=="ru"?"ru":"en");
                else if(k=="ui_lang"){string u=v.ToLowerInvariant();UiLang=(Array.IndexOf(MainForm.UiLangs,u)>=0?u:"");}
                else if(k=="exe")Exe=v;
                else if(k=="subtitle")Subtitle=v;
                else if(k=="status_host"){if(v.Length>0)StatusHost=v;}
                else if(k=="status_port"){int p;if(int.TryParse(v,out p)&&p>0&&p<65536)StatusPort=p;}
                else if(k=="patches"){
                    // PatchesSet records that the key was present even when it lists nothing, so
                    // an empty choice is different from no choice. Repeated patches lines add to
                    // the same list.
                    PatchesSet=true;
                    foreach(string t in v.Split(','))
                        if(t.Trim().Length>0)Patches.Add(t.Trim().ToLowerInvariant());
                }
            }
        }
        public void Save(){
            StringBuilder b=new StringBuilder();
            b.AppendLine("; DorveLor Launcher");
            b.AppendLine("; base_url = адрес папки с файлами (пусто — "+DefaultUrl+")");
            b.AppendLine("base_url="+BaseUrl);
            b.AppendLine("; lang = язык клиента (en, ru); ui_lang = язык лаунчера (en, ru, es, pt, zh)");
            b.AppendLine("lang="+Lang);
            b.AppendLine("ui_lang="+UiLang);
            b.AppendLine("exe="+Exe);
            b.AppendLine("; подпись под логотипом");
            b.AppendLine("subtitle="+Subtitle);
            b.AppendLine("; status_host = адрес логин-сервера для индикатора «Сервер онлайн» (off — не проверять)");
            b.AppendLine("status_host="+StatusHost);
            b.AppendLine("status_port="+StatusPort);
            // The patches key is written only when it was read or set, keeping the distinction
            // made while loading.
            if(PatchesSet){
                b.AppendLine("; включённые патчи (меняются во вкладке «Патчи»)");
                b.AppendLine("patches="+string.Join(",",Patches));
            }
            // UTF-8 is written without a byte-order mark, and any write exception is caught and
            // discarded, so Save never throws from here.
            try{File.WriteAllText(file,b.ToString(),new UTF8Encoding(false));}catch{}
        }
        public string Url(string asset){
            string b=string.IsNullOrEmpty(BaseUrl)?DefaultUrl:BaseUrl;
            return b.TrimEnd('/')+"/"+Uri.EscapeDataString(asset);
        }
    }
}
