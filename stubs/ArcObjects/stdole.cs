/*
 * Stand-in for the stdole font type that the add-in's symbols carry (the real StdFont needs COM
 * activation, which Mono cannot do here).
 */
using System.Runtime.InteropServices;

namespace stdole
{
    [ComImport, Guid("7A97C7FA-27CA-40DB-A83F-2FD51E933616"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IFontDisp
    {
        string Name { get; set; }
        decimal Size { get; set; }
        bool Bold { get; set; }
        bool Italic { get; set; }
        bool Underline { get; set; }
        bool Strikethrough { get; set; }
    }

    public class StdFont : IFontDisp
    {
        public string Name { get; set; } = "Arial";
        public decimal Size { get; set; } = 8;
        public bool Bold { get; set; }
        public bool Italic { get; set; }
        public bool Underline { get; set; }
        public bool Strikethrough { get; set; }

        /// <summary>
        /// The real stdole has no such helper: it makes a new StdFont with the six properties
        /// copied from font, or gives null for null.
        /// </summary>
        internal static IFontDisp Copy(IFontDisp font)
        {
            return font == null ? null : new StdFont
            {
                Name = font.Name,
                Size = font.Size,
                Bold = font.Bold,
                Italic = font.Italic,
                Underline = font.Underline,
                Strikethrough = font.Strikethrough
            };
        }
    }
}
