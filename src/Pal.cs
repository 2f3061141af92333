/*
 * Fixed RGB colours for the launcher's dark theme. They are static readonly fields, so every
 * drawing routine uses one shared set of values. Several come in numbered pairs, such as
 * Title1/Title2, Btn1/Btn2 and Mp1/Mp2. Err is reddish and Ok is greenish.
 */
using System.Drawing;
namespace EvbeLia {
    internal static class Pal {
        /// <summary>
        /// Bg is pure black, and Win, Inner and Row step up slightly brighter.
        /// </summary>
        public static readonly Color Bg=Color.FromArgb(0,0,0), Win=Color.FromArgb(12,12,13),
            Inner=Color.FromArgb(20,20,20), Row=Color.FromArgb(27,27,28), Line=Color.FromArgb(44,44,41),
            Frame=Color.FromArgb(110,97,66), FrameLt=Color.FromArgb(198,179,131),
            Title1=Color.FromArgb(42,60,88), Title2=Color.FromArgb(15,26,43),
            Btn1=Color.FromArgb(18,28,44), Btn2=Color.FromArgb(8,13,22),
            White=Color.FromArgb(239,235,225), Text=Color.FromArgb(214,210,203), Sand=Color.FromArgb(167,158,140),
            Muted=Color.FromArgb(143,138,129), Val=Color.FromArgb(226,203,142), TabOn=Color.FromArgb(240,228,188),
            Link=Color.FromArgb(127,179,224), Mp1=Color.FromArgb(76,143,214), Mp2=Color.FromArgb(30,79,138),
            Err=Color.FromArgb(214,112,104), Ok=Color.FromArgb(92,214,122);
    }
}
