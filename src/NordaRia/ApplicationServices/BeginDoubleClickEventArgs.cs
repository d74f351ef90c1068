/*
 * Carries the point of a double click from the host's notification to BeginDoubleClick handlers as
 * read-only event data.
 */
using System;
using NordaRia.Geometry;

namespace NordaRia.ApplicationServices
{
    /// <summary>The drawing point the user double clicked.</summary>
    public sealed class BeginDoubleClickEventArgs : EventArgs
    {
        private Point3d m_location;
        internal BeginDoubleClickEventArgs(Point3d location)
        {
            this.m_location = location;
        }
        public Point3d Location
        {
            get { return this.m_location; }
        }
    }
}
