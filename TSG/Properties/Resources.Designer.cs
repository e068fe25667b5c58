namespace TSG.Properties
{
    /// <summary>
    /// Strongly typed access to Properties/Resources.resx: the logo and the block diagrams.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("TSG.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap Logo
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Logo"); }
        }

        internal static global::System.Drawing.Bitmap VSG6G1_BlockDiagram
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("VSG6G1_BlockDiagram"); }
        }

        internal static global::System.Drawing.Bitmap TSG4G1_BlockDiagram
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("TSG4G1_BlockDiagram"); }
        }

        internal static global::System.Drawing.Bitmap VSG2G1_BlockDiagram
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("VSG2G1_BlockDiagram"); }
        }
    }
}
