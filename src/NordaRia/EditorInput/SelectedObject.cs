using System;
using NordaRia.DatabaseServices;

namespace NordaRia.EditorInput
{
/// <summary>
/// One selected object: its id, how it was selected, its graphics system marker and its
/// selected sub-objects.
/// </summary>
    public class SelectedObject
    {
        #region Constructors
        public SelectedObject(ObjectId id, SelectedSubObject[] subSelections)
        {
            mId = id;
            mSubSelections = subSelections;
        }

        public SelectedObject(ObjectId id, SelectionMethod method, int gsMarker)
        {
            mId = id;
            mMethod = method;
            mGsMarker = gsMarker;
        }
        #endregion

        #region Methods
        public override string ToString()
        {
            return ToString(null);
        }

        public virtual string ToString(IFormatProvider provider)
        {
            return string.Format(provider, "({0},{1},{2})", mId, mMethod, mGsMarker);
        }
        #endregion

        #region Properties
        public ObjectId ObjectId
        {
            get { return mId; }
        }

        public SelectionMethod SelectionMethod
        {
            get { return mMethod; }
        }
        #endregion

        #region Member variables
        private ObjectId mId;
        private SelectionMethod mMethod;
        private int mGsMarker;
        private SelectedSubObject[] mSubSelections;
        #endregion
    }

/// <summary>
/// A selection filter. It is handed on with a selection; the host's drawing holds lines only.
/// </summary>
    public sealed class SelectionFilter
    {
    }

/// <summary>
/// Optional details of a selected sub-object.
/// </summary>
    public sealed class SelectionDetails
    {
    }

/// <summary>
/// A point picked during a selection.
/// </summary>
    public struct PickPointDescriptor
    {
    }

/// <summary>
/// A custom object snap mode of an input point.
/// </summary>
    public sealed class CustomObjectSnapMode
    {
    }
}
