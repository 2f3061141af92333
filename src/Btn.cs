/*
 * Button model holding bounds, label, icon, kind, state flags, a tab index and a click action.
 */
using System;
using System.Drawing;
namespace EvbeLia {
    internal class Btn {
        public Rectangle R;
        public string Text="";
        public string Icon;
        public int Kind;
        public bool Enabled=true, Visible=true, Selected=false;
        public int Tab=-1;
        public Action Click;
    }
}
