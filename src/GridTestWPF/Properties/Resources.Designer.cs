namespace GridTestWPF.Properties
{
    /// <summary>
    /// The CRF++ files that the MainWindow constructor writes to the working directory, read from
    /// Resources.resx.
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
                    resourceMan = new global::System.Resources.ResourceManager("GridTestWPF.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static byte[] crf_test
        {
            get { return ((byte[])(ResourceManager.GetObject("crf_test"))); }
        }

        internal static byte[] libcrfpp
        {
            get { return ((byte[])(ResourceManager.GetObject("libcrfpp"))); }
        }

        internal static byte[] sample_model
        {
            get { return ((byte[])(ResourceManager.GetObject("sample_model"))); }
        }

        internal static byte[] model_toubyouki
        {
            get { return ((byte[])(ResourceManager.GetObject("model_toubyouki"))); }
        }
    }
}
