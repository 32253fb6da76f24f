/*
 * Supplies font data to PdfSharpCore. Three face names are served from embedded Roboto resources,
 * and every other request goes to the library's platform FontResolver. ResolveTypeface maps the
 * family from GetString108 (regular and bold) and the family from GetString109 (regular only) onto
 * those face names, so that GetFont later receives exactly those names.
 */
using App.Strings2;
using PdfSharpCore.Fonts;

namespace App.Core
{
    internal class PdfFontResolver : IFontResolver
    {
        /// <summary>
        /// A single static fallback, shared by all instances, for any face or family not matched
        /// below.
        /// </summary>
        private static readonly PdfSharpCore.Utils.FontResolver PlatformFontResolver = new PdfSharpCore.Utils.FontResolver();

        /// <summary>
        /// This is the same family that ResolveTypeface maps to the embedded regular and bold
        /// faces.
        /// </summary>
        public string DefaultFontName => StringTable.GetString108();

        public byte[] GetFont(string faceName)
        {
            if (faceName == StringTable.GetString105())
                return PresTacho.Properties.Resources.Roboto_Regular;
            
            else if(faceName == StringTable.GetString106())
                return PresTacho.Properties.Resources.Roboto_Bold;
            
            else if (faceName == StringTable.GetString107())
                return PresTacho.Properties.Resources.RobotoMono_Regular;

            return PlatformFontResolver.GetFont(faceName);
        }

        /// <summary>
        /// Italic and bold-italic styles of the first family fall through to the platform resolver,
        /// as does any non-regular style of the second family.
        /// </summary>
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
