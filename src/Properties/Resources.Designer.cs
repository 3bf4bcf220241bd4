namespace PhotoCenter.Properties {
    
    
    /// <summary>
    /// The strings of Resources.resx.
    /// </summary>
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (resourceMan == null) {
                    resourceMan = new global::System.Resources.ResourceManager("PhotoCenter.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture { get; set; }
        
        internal static string Date {
            get { return ResourceManager.GetString("Date", Culture); }
        }
        
        internal static string Pause {
            get { return ResourceManager.GetString("Pause", Culture); }
        }
        
        internal static string Play {
            get { return ResourceManager.GetString("Play", Culture); }
        }
    }
}
