namespace GooglePlayGames
{
    // "Marker" file for the version number for the Unity plugin. This value
    // will be sent to the server to allow version-specific behavior if needed.
    public class PluginVersion
    {
        /// <summary>
        /// VersionKey and VersionKeyJNIStats hold the same value; the other keys are named
        /// constants for particular features.
        /// </summary>
        public const string VersionKeyCPP = "00911";
        public const string VersionKeyU5 = "00915";
        public const string VersionKey27Patch = "00927a";
        public const string VersionKeyJarResolver = "00928";
        public const string VersionKeyNativeCRM = "00930";
        public const string VersionKeyJNIStats = "00934";

        // Integer version number, now with 2 extra digits (for lowest-level patches only)
        public const int VersionInt = 2356;
        /// <summary>
        /// VersionKey is VersionString with the dots removed and zero-padded, so 0.9.34 gives
        /// 00934. Keep the two in step.
        /// </summary>
        public const string VersionString = "0.9.34";
        public const string VersionKey = "00934";

        // The minimum version of Google Play Services core (in code) which
        // this plugin depends on to determine if a device has the necessary
        // Google Play Services support on Android. This value will typically
        // move forward with each new plugin release.
        //
        // Refernce: GooglePlayServicesVersionGateway.java
        public const int MinGmsCoreVersionCode = 8487000;

        public const string PlayServicesVersionConstraint = "9+";
    }
}
