/*
 * Gives typed access to bitmaps embedded in the assembly's Mantra.Properties.Resources resource
 * set. Each property fetches its image by name on every read.
 */
using System.Drawing;
using System.Resources;

namespace Mantra.Properties
{
    /// <summary>
    /// The images of Resources.resx (blank placeholders).
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// One manager serves all properties. It looks resources up only when asked, so a missing
        /// or misnamed image shows up only when its property is read.
        /// </summary>
        private static ResourceManager resourceMan = new ResourceManager("Mantra.Properties.Resources", typeof(Resources).Assembly);

        internal static Bitmap mcom
        {
            // GetObject gives null for a name the resource set lacks, and the cast then passes
            // that null on to the caller.
            get { return (Bitmap)resourceMan.GetObject("mcom"); }
        }

        internal static Bitmap _0030
        {
            get { return (Bitmap)resourceMan.GetObject("_0030"); }
        }

        internal static Bitmap bullet_square_red
        {
            get { return (Bitmap)resourceMan.GetObject("bullet_square_red"); }
        }

        internal static Bitmap bullet_triangle_green
        {
            get { return (Bitmap)resourceMan.GetObject("bullet_triangle_green"); }
        }

        internal static Bitmap NOTEL
        {
            get { return (Bitmap)resourceMan.GetObject("NOTEL"); }
        }

        internal static Bitmap CONTACTL
        {
            get { return (Bitmap)resourceMan.GetObject("CONTACTL"); }
        }

        internal static Bitmap Employees
        {
            get { return (Bitmap)resourceMan.GetObject("Employees"); }
        }
    }
}
