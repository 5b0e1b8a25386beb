/*
 * Loads eleven bitmaps embedded in the executing assembly, turns each into a Windows cursor, and
 * exposes them through one property per CursorType. The constructor pairs each kind with a
 * resource name and makes the bitmap's white pixels transparent. It then converts the bitmap to an
 * icon handle and wraps that handle in a Cursor. The icon handles are collected in a list and are
 * freed only by Dispose, so every loaded cursor depends on handles that Dispose destroys. Busy has
 * no bitmap and no property.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;

namespace QuataTia.AVT
{
    public class MouseCursors : IDisposable
    {
        /// <summary>
        /// Maps each loaded kind to its Cursor. The property getters read this map, and the setters
        /// add or overwrite entries.
        /// </summary>
        Dictionary<CursorType, Cursor> m_pCursors;
        /// <summary>
        /// Resource name for each kind. It is used only while the constructor loads the bitmaps.
        /// </summary>
        Dictionary<CursorType, String> m_pCursorFiles;
        /// <summary>
        /// Every icon handle created in the constructor, kept so Dispose can destroy them. Cursors
        /// assigned through the property setters are never added here.
        /// </summary>
        List<IntPtr> m_pIcons;

        public MouseCursors()
        {
            m_pCursorFiles = new Dictionary<CursorType, string>();
            m_pCursors = new Dictionary<CursorType, Cursor>();
            m_pIcons = new List<IntPtr>();

            // Each name must equal a manifest resource name of the assembly exactly, because
            // GetManifestResourceStream does not match partial names.
            m_pCursorFiles.Add(CursorType.Rotate, "cursor_rotate.bmp");
            m_pCursorFiles.Add(CursorType.ClosedHand, "cursor_closed_hand.bmp");
            m_pCursorFiles.Add(CursorType.OpenHand, "cursor_open_hand.bmp");
            m_pCursorFiles.Add(CursorType.PointedHand, "cursor_pointed_hand.bmp");
            m_pCursorFiles.Add(CursorType.CrossHair, "cursor_crosshair.bmp");
            m_pCursorFiles.Add(CursorType.TextCursor, "cursor_text.bmp");
            m_pCursorFiles.Add(CursorType.FreeHand, "cursor_freehand.bmp");
            m_pCursorFiles.Add(CursorType.Translate, "cursor_translate.bmp");
            m_pCursorFiles.Add(CursorType.WindowLevel, "cursor_window_level.bmp");
            m_pCursorFiles.Add(CursorType.CrossHairAdd, "cursor_crosshair_add.bmp");
            m_pCursorFiles.Add(CursorType.CrossHairRemove, "cursor_crosshair_remove.bmp");

            // Resources are looked up in the assembly that contains this class.
            Assembly pAssembly = Assembly.GetExecutingAssembly();
            using (var it = m_pCursorFiles.GetEnumerator())
            {
                // Dictionary enumeration order is not guaranteed, so handles may be stored in a
                // different order than the Add calls. Nothing in this class depends on that order.
                while (it.MoveNext())
                {
                    var pair = it.Current;

                    // This returns null when no resource has the name, and the Bitmap constructor
                    // then throws. One missing bitmap therefore aborts the whole constructor.
                    System.IO.Stream pStream = pAssembly.GetManifestResourceStream(pair.Value);
                    Bitmap pCursor = new Bitmap(pStream);

                    // White pixels become fully transparent, so white cannot appear as a visible
                    // colour in any cursor.
                    pCursor.MakeTransparent(Color.White);

                    // The cursor does not own the icon handle; it is destroyed on Dispose.
                    IntPtr hIcon = pCursor.GetHicon();
                    m_pIcons.Add(hIcon);
                    Cursor pCsrCursor = new Cursor(hIcon);
                    // Disposing the bitmap and the stream here is fine, because the icon handle
                    // holds its own copy of the image.
                    pCursor.Dispose();
                    pStream.Dispose();

                    m_pCursors.Add(pair.Key, pCsrCursor);
                }
            }

            if (m_pCursorFiles is IDisposable)
                ((IDisposable)m_pCursorFiles).Dispose();
        }

        /**************************************************************************************************/
        #region Properies

        public Cursor Rotate
        {
            // Returns null only when the entry is missing. After construction the entry is
            // present, so null comes back only if the setter stored null.
            get
            {
                Cursor pCursor = null;
                if(m_pCursors.TryGetValue(CursorType.Rotate, out pCursor))
                    return pCursor;
                else
                    return null;

            }
            set
            {
                // The indexer adds a new entry or overwrites an existing one. The old cursor's
                // handle stays in m_pIcons and is destroyed only by Dispose. The new cursor's
                // handle is not tracked at all.
                m_pCursors[CursorType.Rotate] = value;
            }
        }

        /// <summary>
        /// Uses the same lookup-or-null getter and add-or-overwrite setter as Rotate, keyed by
        /// CursorType.Translate.
        /// </summary>
        public Cursor Translate
        {
            get
            {
                Cursor pCursor = null;
                if (m_pCursors.TryGetValue(CursorType.Translate, out pCursor))
                    return pCursor;
                else
                    return null;
            }
            set
            {
                m_pCursors[CursorType.Translate] = value;
            }
        }

        public Cursor WindowLevel
        {
            get
            {
                Cursor pCursor = null;
                if (m_pCursors.TryGetValue(CursorType.WindowLevel, out pCursor))
                    return pCursor;
                else
                    return null;
            }
            set
            {
                m_pCursors[CursorType.WindowLevel] = value;
            }
        }

        public Cursor OpenHand
        {
            get
            {
                Cursor pCursor = null;
                if (m_pCursors.TryGetValue(CursorType.OpenHand, out pCursor))
                    return pCursor;
                else
                    return null;
            }
            set
            {
                m_pCursors[CursorType.OpenHand] = value;
            }
        }

        public Cursor ClosedHand
        {
            get
            {
                Cursor pCursor = null;
                if (m_pCursors.TryGetValue(CursorType.ClosedHand, out pCursor))
                    return pCursor;
                else
                    return null;
            }
            set
            {
                m_pCursors[CursorType.ClosedHand] = value;
            }
        }

        public Cursor PointedHand
        {
            get
            {
                Cursor pCursor = null;
                if (m_pCursors.TryGetValue(CursorType.PointedHand, out pCursor))
                    return pCursor;
                else
                    return null;
            }
            set
            {
                m_pCursors[CursorType.PointedHand] = value;
            }
        }

        /// <summary>
        /// CrossHair, CrossHairAdd and CrossHairRemove are three separate bitmaps with three
        /// separate handles.
        /// </summary>
        public Cursor CrossHair
        {
            get
            {
                Cursor pCursor = null;
                if (m_pCursors.TryGetValue(CursorType.CrossHair, out pCursor))
                    return pCursor;
                else
                    return null;
            }
            set
            {
                m_pCursors[CursorType.CrossHair] = value;
            }
        }

        public Cursor TextCursor
        {
            get
            {
                Cursor pCursor = null;
                if (m_pCursors.TryGetValue(CursorType.TextCursor, out pCursor))
                    return pCursor;
                else
                    return null;
            }
            set
            {
                m_pCursors[CursorType.TextCursor] = value;
            }
        }

        public Cursor FreeHand
        {
            get
            {
                Cursor pCursor = null;
                if (m_pCursors.TryGetValue(CursorType.FreeHand, out pCursor))
                    return pCursor;
                else
                    return null;
            }
            set
            {
                m_pCursors[CursorType.FreeHand] = value;
            }
        }

        public Cursor CrossHairAdd
        {
            get
            {
                Cursor pCursor = null;
                if (m_pCursors.TryGetValue(CursorType.CrossHairAdd, out pCursor))
                    return pCursor;
                else
                    return null;
            }
            set
            {
                m_pCursors[CursorType.CrossHairAdd] = value;
            }
        }

        /// <summary>
        /// This is the last of the eleven cursor properties; CursorType.Busy has no property.
        /// </summary>
        public Cursor CrossHairRemove
        {
            get
            {
                Cursor pCursor = null;
                if (m_pCursors.TryGetValue(CursorType.CrossHairRemove, out pCursor))
                    return pCursor;
                else
                    return null;
            }
            set
            {
                m_pCursors[CursorType.CrossHairRemove] = value;
            }
        }
        /**************************************************************************************************/
        #endregion

        #region IDisposable Members

        [DllImport("user32.dll")]
        static extern bool DestroyIcon(IntPtr hIcon);

        /// <summary>
        /// Destroys every tracked handle and then empties the list, so a second call has nothing
        /// left to destroy. The disposing flag is not consulted, and DestroyIcon's return value is
        /// ignored.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            foreach (IntPtr hIcon in m_pIcons)
                DestroyIcon(hIcon);
            m_pIcons.Clear();
        }

        /// <summary>
        /// Cursors taken from the properties still refer to their destroyed handles after this
        /// call.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Take yourself off the Finalization queue 
            // to prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        #endregion
 
    }
}
