using UnityEngine;

namespace Assets.External_Assets.DORDELIX.core
{
    /// <summary>
    /// Materials shared by the effect components, made once.
    /// </summary>
    public class SharedMST
    {
        private static SharedMST _instance;
        public static SharedMST Instance
        {
            get { return _instance ?? (_instance = new SharedMST()); }
        }

        public readonly Material MATERIAL_BASIC_TINT = new Material(Shader.Find("ts/BasicTint"));
    }
}
