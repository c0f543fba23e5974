namespace GalteRia.Images
{
    /// <summary>
    /// The spinner's frames, spinner_0 to spinner_11, from SpinnerResource.resx.
    /// </summary>
    internal class SpinnerResource
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("GalteRia.Images.SpinnerResource", typeof(SpinnerResource).Assembly);
                return resourceMan;
            }
        }
    }
}
