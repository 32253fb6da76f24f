using App.Strings2;
using PdfSharp.Fonts;

namespace App.Core
{
    internal class PdfFontResolver : IFontResolver
    {
        public byte[] GetFont(string faceName)
        {
            if (faceName == StringTable.GetString105())
                return PresTacho.Properties.Resources.Roboto_Regular;
            
            else if(faceName == StringTable.GetString106())
                return PresTacho.Properties.Resources.Roboto_Bold;
            
            else if (faceName == StringTable.GetString107())
                return PresTacho.Properties.Resources.RobotoMono_Regular;

            return null;
        }

        public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
        {
            if (familyName.Equals(StringTable.GetString108()))
            {
                if (!isBold && !isItalic)
                {
                    return new FontResolverInfo(StringTable.GetString105());
                }
                else if (isBold && !isItalic)
                {
                    return new FontResolverInfo(StringTable.GetString106());
                }

            }
            else if (familyName.Equals(StringTable.GetString109()))
            {
                if (!isBold && !isItalic)
                {
                    return new FontResolverInfo(StringTable.GetString107());
                }
            }

            return PlatformFontResolver.ResolveTypeface(familyName, isBold, isItalic);
        }
    }

}
