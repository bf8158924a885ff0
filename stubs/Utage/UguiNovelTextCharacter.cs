// Stand-in for Utage's UguiNovelTextCharacter and CharData (novel text layout): a glyph is as wide as its font size.
using UnityEngine;

namespace Utage
{
    public class CharData
    {
        // Ruby (furigana) settings of a character; rubyStr is the ruby text over a run starting at IsRubyTop.
        public struct CustomCharaInfo
        {
            public bool IsRuby, IsRubyTop, IsEmphasisMark;
            public string rubyStr;

            // Makes the (copied) info describe a glyph of ruby text, which carries no ruby itself.
            public void ConvertToRuby() { IsRuby = IsRubyTop = IsEmphasisMark = false; rubyStr = null; }
        }

        public char Char { get; private set; }
        public CustomCharaInfo CustomInfo;

        public CharData(char c, CustomCharaInfo info) { Char = c; CustomInfo = info; }
    }

    public class UguiNovelTextCharacter
    {
        public CharData charData { get; private set; }
        public int FontSize { get; private set; }
        public FontStyle FontStyle { get; private set; }
        public float PositionX { get; set; }
        public float PositionY { get; set; }
        public float RubySpaceSize { get; set; }

        public UguiNovelTextCharacter(CharData charData, Font font, int fontSize, FontStyle fontStyle)
        {
            this.charData = charData; FontSize = fontSize; FontStyle = fontStyle;
        }

        public bool IsRuby { get { return charData.CustomInfo.IsRuby; } }
        public bool IsRubyTop { get { return charData.CustomInfo.IsRubyTop; } }
        public float Width { get { return FontSize; } }

        // The glyph's quad: from (PositionX, PositionY) to (PositionX + Width, PositionY + FontSize).
        public UIVertex[] Verts
        {
            get
            {
                float x = PositionX, y = PositionY, w = Width, h = FontSize;
                Vector3[] p = { new Vector3(x, y, 0f), new Vector3(x, y + h, 0f), new Vector3(x + w, y + h, 0f), new Vector3(x + w, y, 0f) };
                UIVertex[] v = new UIVertex[4];
                for (int i = 0; i < 4; i++) { v[i] = new UIVertex(); v[i].position = p[i]; }
                return v;
            }
        }
    }
}
