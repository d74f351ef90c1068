// Host stand-in: the host program's native types that this module points at. The host program is
// not rebuilt here: each object of these types is a block of native memory that the stand-in
// (Host.cs) allocates and maps to its own state, so the types carry no fields of their own unless
// the module's code reads one through the pointer.
using System.Runtime.InteropServices;

internal partial struct OdRxObject { }
internal partial struct OdRxModule { }
internal partial struct OdRxObjMod { }
internal partial struct OdString { }
internal partial struct OdResBuf { }
internal partial struct OdDbEntity { }
internal partial struct OdDbDimData { }
internal partial struct OdDbStub { }
internal partial struct OdDbFullSubentPath { }
internal partial struct OdDbViewTableRecord { }
internal partial struct OdGeCurve3d { }
internal partial struct OdGeEntity2d { }
internal partial struct OdGeBoundBlock2d { }
internal partial struct OdGiDrawableTraits { }
internal partial struct OdGsNode { }
internal partial struct OdTransactionManager { }
internal partial struct GcApDocument { }
internal partial struct GcEdInputPoint { }
internal partial struct GcEdInputPointFilterResult { }
internal partial struct GcEdInputPointMonitorResult { }
internal partial struct GcEdSelectionSetService { }
internal partial struct GcDMMEPlotProperties { }
internal partial struct GcDMMEPlotProperty { }
internal partial struct GcDMMEntityReactorInfo { }
internal partial struct GcDMMSheetReactorInfo { }
internal partial struct GcDMMNode { }
internal partial struct GcDMMReactor { }
internal partial struct GcDMMResourceInfo { }
internal partial struct GcDMMXMLAttribute { }
internal partial struct GcPlDSDEntry { }
internal partial struct GcPlPlotConfigInfo { }
internal partial struct GcPlPlotFactory { }
internal partial struct GcPlPlotInfo { }
internal partial struct GcPlPlotInfoValidator { }
internal partial struct GcPlPlotPageInfo { }
internal partial struct GcPlPlotProgress { }
internal partial struct GcPlPlotProgressDialog { }
internal partial struct GcPlPlotReactor { }
internal partial struct Gc3dDwfNavTreeNode { }
internal partial struct GcadCertCRC { }
internal partial struct CGdUiTabExtensionManager { }
internal partial struct HKEY__ { }
internal partial struct HWND__ { }
internal partial struct HINSTANCE__ { }
internal partial struct tagMSG { }
internal partial struct tagVARIANT { }
internal partial struct _RTL_CRITICAL_SECTION { }
internal partial struct IUnknown { }

/// <summary>An object id: one 8-byte slot that holds the pointer to the object's stub.</summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal partial struct OdDbObjectId { private long m_id; }

/// <summary>A smart pointer: one 8-byte slot that holds the object's pointer.</summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal partial struct OdRxObjectPtr { private long m_p; }

[StructLayout(LayoutKind.Sequential)]
internal partial struct OdGePoint3d { public double x, y, z; }

[StructLayout(LayoutKind.Sequential)]
internal partial struct OdGeVector3d { public double x, y, z; }

internal partial struct OdGiDrawable
{
    internal enum DrawableType { kGeometry = 0, kDistantLight = 1, kPointLight = 2, kSpotLight = 3 }
}

namespace Oda
{
    /// <summary>The host's prompt status codes; the same values as NordaRia.EditorInput.PromptStatus.</summary>
    internal enum PromptStatus
    {
        None = 5000,
        Modeless = 5027,
        Other = 5028,
        OK = 5100,
        Error = -5001,
        Cancel = -5002,
        Keyword = -5005,
    }

    internal enum OdResult { eOk = 0, eInvalidInput = 5, eNotApplicable = 3 }
}

namespace ATL
{
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal partial struct CComBSTR { private long m_str; }
    [StructLayout(LayoutKind.Sequential, Size = 24)] internal partial struct CComVariant { private long a, b, c; }
    [StructLayout(LayoutKind.Sequential, Size = 40)] internal partial struct CComCriticalSection { private long a, b, c, d, e; }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal partial struct CFileTimeSpan { private long m_span; }
}
