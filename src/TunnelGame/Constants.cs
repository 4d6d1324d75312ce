using UnityEngine;

namespace TunnelGame {
    public static class Constants
    {
        /// <summary>
        /// The store the build is for: "iOs" on an iPhone, "android" elsewhere.
        /// </summary>
        public static string targetPlatform
        {
            get { return UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer ? "iOs" : "android"; }
        }
    }
}
