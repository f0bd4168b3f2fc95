// Stand-in for UnityEngine.Shader (Unity is not available here): a named shader; Find gives the
// one shader of a name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        private static readonly Dictionary<string, Shader> sShaders = new Dictionary<string, Shader>();

        public Shader()
        {
        }

        internal Shader(string pName)
        {
            name = pName;
        }

        public static Shader Find(string pName)
        {
            Shader tShader;
            if (!sShaders.TryGetValue(pName, out tShader))
            {
                tShader = new Shader(pName);
                sShaders[pName] = tShader;
            }
            return tShader;
        }
    }
}
