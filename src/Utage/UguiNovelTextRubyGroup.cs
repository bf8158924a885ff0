/*
 * Builds one ruby group: a run of base characters and the small annotation glyphs laid out above
 * them. The constructor collects the base characters and creates the ruby glyphs. InitWidth must
 * run before InitRubyPositionX, which must run before InitStringRubyList, because each step reads
 * widths or positions set by the step before it. GetDrawRuby then returns vertices only for ruby
 * attached to the first N base characters.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Utage
{
    // ルビグループ
    public class UguiNovelTextRubyGroup
    {
        /// <summary>
        /// Sum of the ruby glyph widths. It stays zero until InitWidth runs.
        /// </summary>
        float rubyWidth;
        /// <summary>
        /// ルビ部部分の横幅
        /// </summary>
        public float RubyWidth { get { return rubyWidth; } }

        /// <summary>
        /// Sum of the base character widths plus one letter spacing per character.
        /// </summary>
        float stringWidth;
        /// <summary>
        /// 文字列部部分の横幅
        /// </summary>
        public float StringWidth { get { return stringWidth; } }


        List<UguiNovelTextCharacter> rubyList = new List<UguiNovelTextCharacter>();
        /// <summary>
        /// ルビテキスト
        /// </summary>
        public List<UguiNovelTextCharacter> RubyList { get { return rubyList; } }

        /// <summary>
        /// Base characters covered by this ruby.
        /// </summary>
        List<UguiNovelTextCharacter> stringData = new List<UguiNovelTextCharacter>();
        /// <summary>
        /// One list per base character, holding the ruby glyphs placed over it.
        /// </summary>
        List<List<UguiNovelTextCharacter>> stringRubyList = new List<List<UguiNovelTextCharacter>>();
        /// <summary>
        /// ルビ部の幅のほうが広いかどうか？
        /// </summary>
        public bool IsWideType { get { return RubyWidth > StringWidth; } }

        /// <summary>
        /// index must point at the first base character of the group. Following characters join
        /// while they are ruby and do not start a new group.
        /// </summary>
        internal UguiNovelTextRubyGroup(List<UguiNovelTextCharacter> characters, int index, Font rubyFont, float rubySizeScale)
        {
            UguiNovelTextCharacter character = characters[index];

            // For example, a scale of 0.5 on a 25-point character gives 12.5, which rounds up to
            // 13.
            int rubySize = Mathf.CeilToInt(rubySizeScale * character.FontSize);
            stringData.Add(character);
            for (int i = index + 1; i < characters.Count; ++i)
            {
                UguiNovelTextCharacter data = characters[i];
                if (!data.IsRuby || data.IsRubyTop) break;
                stringData.Add(data);
            }

            CharData.CustomCharaInfo info = character.charData.CustomInfo;
            info.ConvertToRuby();

            //傍点処理の時は一文字ずつに上に表示
            if (character.charData.CustomInfo.IsEmphasisMark)
            {
                // Emphasis marks repeat the first ruby character once per base character, so 3
                // base characters get 3 marks.
                for (int i = 0; i < stringData.Count; ++i)
                {
                    CharData d = new CharData(character.charData.CustomInfo.rubyStr[0],info);
                    rubyList.Add(new UguiNovelTextCharacter(d, rubyFont, rubySize, character.FontStyle));
                }
            }
            else
            {
                foreach (char c in character.charData.CustomInfo.rubyStr)
                {
                    CharData d = new CharData(c, info);
                    rubyList.Add(new UguiNovelTextCharacter(d, rubyFont, rubySize, character.FontStyle));
                }
            }
        }

        /// <summary>
        /// Example: three ruby glyphs of width 10 give a ruby width of 30. One base character of
        /// width 20 with spacing 2 gives a string width of 22. The space is 30 - (22 - 2) = 10, so
        /// each side of the base character is padded by 5.
        /// </summary>
        internal void InitWidth(float letterSpaceSize)
        {
            float width = 0;
            foreach (UguiNovelTextCharacter i in rubyList)
            {
                width += i.Width;
            }
            rubyWidth = width;

            width = 0;
            foreach (UguiNovelTextCharacter i in stringData)
            {
                width += i.Width + letterSpaceSize;
            }
            stringWidth = width;

            if (IsWideType)
            {
                float space  = (RubyWidth - (StringWidth - stringData.Count * letterSpaceSize));
                float spaceHalf = space / stringData.Count / 2;
                foreach (UguiNovelTextCharacter i in stringData)
                {
                    i.RubySpaceSize = spaceHalf;
                }
            }
        }

        /// <summary>
        /// When the ruby is wider, its glyphs pack edge to edge from x0 - currentSpace. Otherwise
        /// the leftover width is shared out as gaps. Example: string width 44, ruby width 20 and 2
        /// glyphs give a gap of 12, so the first glyph starts 6 past x0 - currentSpace/2.
        /// </summary>
        internal void InitRubyPositionX(float x0, float currentSpace)
        {
            //ルビの文字が少ない or ルビ文字、次の文字のスペースの平均
            if (IsWideType)
            {
                float prevX = x0 - currentSpace;
                foreach (UguiNovelTextCharacter i in rubyList)
                {
                    i.PositionX = prevX;
                    prevX += i.Width;
                }
            }
            else
            {
                float space = (StringWidth -  RubyWidth) / rubyList.Count;
                float prevX = x0 - currentSpace / 2 + space/2;
                foreach (UguiNovelTextCharacter i in rubyList)
                {
                    i.PositionX = prevX;
                    prevX += (i.Width + space);
                }
            }
        }

        /// <summary>
        /// Each ruby glyph goes to the first base character whose right edge, plus its padding or
        /// half the letter spacing, reaches the glyph's centre. rootStart keeps the glyphs in order
        /// and assigns each glyph once.
        /// </summary>
        internal void InitStringRubyList(float letterSpace)
        {
            stringRubyList.Clear();
            int rootStart = 0;
            for (int i = 0; i < stringData.Count; ++i)
            {
                UguiNovelTextCharacter c = stringData[i];
                float end = c.PositionX +  c.Width + (IsWideType ? c.RubySpaceSize : letterSpace / 2);

                stringRubyList.Add(new List<UguiNovelTextCharacter>());
                for (int j = rootStart; j < rubyList.Count; ++j)
                {
                    UguiNovelTextCharacter r = rubyList[j];
                    if (r.PositionX + r.Width / 2 <= end)
                    {
                        stringRubyList[i].Add(r);
                        ++rootStart;
                    }
                    else
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Only the ruby glyphs move. The base characters keep their own Y.
        /// </summary>
        internal void SetLineY(float y)
        {
            foreach (var c in rubyList)
            {
                c.PositionY = y;
            }
        }

        //子要素含めて、必要な文字数の配列を返す
        internal List<UIVertex> GetDrawRuby(int rubyStringMax)
        {
            // Example: a limit of 1 over 3 base characters returns only the glyphs attached to the
            // first base character.
            int rubyStringCount = Mathf.Min(rubyStringMax, stringRubyList.Count);
            List<UIVertex> verts = new List<UIVertex>();
            for (int i = 0; i < rubyStringCount; ++i)
            {
                List<UguiNovelTextCharacter> rubyList = stringRubyList[i];
                foreach (UguiNovelTextCharacter r in rubyList)
                {
                    verts.AddRange(r.Verts);
                }
            }
            return verts;
        }
    }
}
