namespace MaterialSkin.Properties
{
    /// <summary>
    /// The program's resources (Properties/Resources.resx).
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("MaterialSkin.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap loading
        {
            get
            {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("loading", null);
            }
        }
    }
}
