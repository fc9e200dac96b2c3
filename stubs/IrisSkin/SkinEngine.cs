// Stand-in for Sunisoft.IrisSkin's SkinEngine and SkinCollectionItem: the members LoginNew sets,
// kept as plain values. It is a renderer: it skins nothing, and checks no serial number.
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace Sunisoft.IrisSkin
{
    public class SkinEngine
    {
        public SkinEngine()
        {
            AddtionalBuiltInSkins = new List<SkinCollectionItem>();
        }

        public bool __DrawButtonFocusRectangle { get; set; }

        public List<SkinCollectionItem> AddtionalBuiltInSkins { get; private set; }

        public Color DisabledButtonTextColor { get; set; }

        public Color DisabledMenuFontColor { get; set; }

        public Color InactiveCaptionColor { get; set; }

        public string SerialNumber { get; set; }

        public string SkinFile { get; set; }

        public bool SkinFormOnly { get; set; }

        public Stream SkinStream { get; set; }

        public string ResSysMenuClose { get; set; }

        public string ResSysMenuMax { get; set; }

        public string ResSysMenuMin { get; set; }
    }

    public class SkinCollectionItem
    {
        public string SkinPassword { get; set; }

        public MemoryStream SkinSteam { get; set; }
    }
}
