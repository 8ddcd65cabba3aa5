/*
 * Enum of platform values, ordered from Windows through Unsupported and MaryTTS.
 */
using UnityEngine;

namespace Crosstales.Common.Model.Enum
{
   public enum Platform {
        Windows,
        OSX,
        Linux,
        IOS,
        Android,
        WSA,
        Web,
        Unsupported,
        MaryTTS,
   }
}
