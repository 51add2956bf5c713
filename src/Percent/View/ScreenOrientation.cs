/*
 * Internal enum naming the two screen layouts, vertical and horizontal.
 */
using UnityEngine;

namespace Percent.View
{    
    internal enum ScreenOrientation
    {
        VERTICAL,
        HORIZONTAL
    }
}
