using System.Drawing;

namespace VisualBrarotra.Properties{
    // The images that Brarotra draws, read from the PNGs under Resources/ that the build embeds.
    // The art is missing: each PNG is a blank placeholder of one plain colour.
    internal class Resources
    {
        internal static Bitmap ghost0 { get { return Load("ghost0"); } }
        internal static Bitmap ghost1 { get { return Load("ghost1"); } }
        internal static Bitmap blue { get { return Load("blue"); } }
        internal static Bitmap orange { get { return Load("orange"); } }
        internal static Bitmap white { get { return Load("white"); } }

        private static Bitmap Load(string name)
        {
            return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("VisualBrarotra.Resources." + name + ".png"));
        }
    }
}
