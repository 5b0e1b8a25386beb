/*
 * Delegate signatures for cinematic playback updates and slab progress reports, each nested in a
 * holder class.
 */
using System;
using System.Windows.Forms;

namespace QuataTia.AVT
{
    public class CinematicHandlers
    {
        #region Delegates
        public delegate void Delegate(bool isPlaying, float framesPerSec);
        #endregion
    }
    
    public class SlabProgressHandlers
    {
        public delegate void Delegate(float progress);
    }
}
