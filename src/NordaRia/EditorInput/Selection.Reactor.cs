/*
 * Native selection and entity-pick callbacks become managed Editor events here. Each On method
 * turns raw host pointers into managed options or results and fires one matching event, or two for
 * an entity pick. A begin callback fires a Prompting event, and an end callback fires a Prompted
 * event. ObjectIdArrayLength and CopyObjectIds read the host's id array into a managed copy.
 * ToSelectionResult is shared by OnEndSSGet and PromptSelectionOptions.Select, and Select frees
 * the native set straight after calling it.
 */
using NordaRia.DatabaseServices;
using NordaRia.EditorInput;
using NordaRia.Geometry;

// The input context reactor's selection and entity callbacks: the host calls them on each
// registered reactor, and each finds its Editor through the reactor's handle slot.
internal partial class Module1
{
    /// <summary>
    /// The first pointer-sized field of the set is its data pointer. When that pointer is 0 the
    /// length is 0, so an empty set copies to an empty array without any read below the data.
    /// </summary>
    internal static unsafe int ObjectIdArrayLength(NativeSelectionSet* a)
    {
        // The logical length is the last int of the 16-byte header below the data.
        nint data = *(nint*)a;
        return data == 0 ? 0 : *(int*)(data - 4);
    }

    internal static unsafe ObjectId[] CopyObjectIds(NativeSelectionSet* a)
    {
        // The array is sized once from the logical length. CopyObjectIds then depends on
        // ObjectIdArrayItemPtr giving a valid item for every index below that length.
        ObjectId[] ids = new ObjectId[ObjectIdArrayLength(a)];
        // Each item is read as one pointer-sized value and wrapped in a new ObjectId. For a length
        // of 3, this reads items 0, 1 and 2.
        for (int i = 0; i < ids.Length; i++)
            ids[i] = new ObjectId(*(System.IntPtr*)ObjectIdArrayItemPtr(a, i));
        return ids;
    }

    internal static unsafe PromptSelectionResult ToSelectionResult(int status, NativeSelectionSet* ss)
    {
        // The ids are copied, so the host's set may be freed right after.
        return new PromptSelectionResult(EditorUtilities.translateReturnCode(status), SelectionSet.FromObjectIds(CopyObjectIds(ss)));
    }

    /// <summary>
    /// A null prompt gives a null MessageForAdding. Null keywords are passed to FromKeywordList as
    /// null.
    /// </summary>
    internal static unsafe void OnBeginSSGet(GcMgInputContextReactor* r, char* prompt, char* keywords, int ssgetFlags, OdGePoint3d* points, int count)
    {
        // The options are made again from what the host was handed.
        PromptSelectionOptions options = new PromptSelectionOptions();
        options.MessageForAdding = prompt == null ? null : new string(prompt);
        options.Keywords = KeywordCollection.FromKeywordList(keywords == null ? null : new string(keywords));
        // SingleOnly and AllowDuplicates each come from one bit of ssgetFlags. These are the same
        // two bits that Select combines before calling the host.
        options.SingleOnly = TestFlag(ssgetFlags, (int)SelectionFlags.SinglePick);
        options.AllowDuplicates = TestFlag(ssgetFlags, (int)SelectionFlags.Duplicates);
        // Exactly count points are read, so points must hold at least that many. A count of 0
        // gives an empty array and reads no points.
        Point3d[] pts = new Point3d[count];
        for (int i = 0; i < count; i++)
            pts[i] = new Point3d(points[i].x, points[i].y, points[i].z);
        GetInputContextEditor(r).FirePromptingForSelection(new PromptSelectionOptionsEventArgs(options, pts));
    }

    internal static unsafe void OnEndSSGet(GcMgInputContextReactor* r, int status, NativeSelectionSet* ss)
    {
        GetInputContextEditor(r).FirePromptedForSelection(new PromptSelectionResultEventArgs(ToSelectionResult(status, ss)));
    }

    /// <summary>
    /// The status is cast straight to Oda.PromptStatus without translateReturnCode. The args are
    /// disposed as soon as the handlers return, so they are valid only during the event.
    /// </summary>
    internal static unsafe void OnSSGetEnding(GcMgInputContextReactor* r, int status, int ssgetFlags, GcEdSelectionSetService* service, NativeSelectionSet* ss)
    {
        using (PromptForSelectionEndingEventArgs a = new PromptForSelectionEndingEventArgs((Oda.PromptStatus)status, ssgetFlags, service, ss))
            GetInputContextEditor(r).FirePromptForSelectionEnding(a);
    }

    internal static unsafe void OnSelectionAdded(GcMgInputContextReactor* r, int ssgetFlags, GcEdSelectionSetService* service, NativeSelectionSet* ss, NativeSelectionSet* added)
    {
        using (SelectionAddedEventArgs a = new SelectionAddedEventArgs(ssgetFlags, service, ss, added))
            GetInputContextEditor(r).FireSelectionAdded(a);
    }

    internal static unsafe void OnSelectionRemoved(GcMgInputContextReactor* r, int ssgetFlags, GcEdSelectionSetService* service, NativeSelectionSet* ss, NativeSelectionSet* removed, NativeIndexList* indexes)
    {
        // The removed ids and their indexes go in, and the last argument is passed as null.
        using (SelectionRemovedEventArgs a = new SelectionRemovedEventArgs(ssgetFlags, service, ss, removed, indexes, null))
            GetInputContextEditor(r).FireSelectionRemoved(a);
    }

    internal static unsafe void OnRollover(GcMgInputContextReactor* r, OdDbFullSubentPath* picked, OdDbFullSubentPath* highlighted)
    {
        GetInputContextEditor(r).FireRollover(new RolloverEventArgs(picked, highlighted));
    }

    /// <summary>
    /// Keywords are checked for null, but the prompt is not. A null prompt therefore becomes an
    /// empty string through new string(char*).
    /// </summary>
    internal static unsafe void OnBeginEntsel(GcMgInputContextReactor* r, bool nested, char* prompt, char* keywords)
    {
        Editor editor = GetInputContextEditor(r);
        KeywordCollection list = KeywordCollection.FromKeywordList(keywords == null ? null : new string(keywords));
        if (nested)
            editor.FirePromptingForNestedEntity(new PromptNestedEntityOptionsEventArgs(new PromptNestedEntityOptions(new string(prompt)) { Keywords = list }));
        else
            editor.FirePromptingForEntity(new PromptEntityOptionsEventArgs(new PromptEntityOptions(new string(prompt)) { Keywords = list }));
    }

    /// <summary>
    /// The host ends a pick: an entity pick raises PromptForEntityEnding, then the Prompted event.
    /// </summary>
    internal static unsafe void OnEndEntsel(GcMgInputContextReactor* r, bool nested, int status, OdDbObjectId* id, OdGePoint3d* point, char* keyword)
    {
        Editor editor = GetInputContextEditor(r);
        string s = keyword == null ? null : new string(keyword);
        ObjectId picked = new ObjectId(*(System.IntPtr*)id);
        Point3d p = new Point3d(point->x, point->y, point->z);
        if (nested)
        {
            // A nested pick fires only the Prompted event. The early return keeps it from reaching
            // the Ending event.
            editor.FirePromptedForNestedEntity(new PromptNestedEntityResultEventArgs(new PromptNestedEntityResult(status, s, picked, p)));
            return;
        }
        // Each of the two events gets its own PromptEntityResult, built from the same status,
        // keyword, id and point.
        editor.FirePromptForEntityEnding(new PromptForEntityEndingEventArgs(new PromptEntityResult(status, s, picked, p)));
        editor.FirePromptedForEntity(new PromptEntityResultEventArgs(new PromptEntityResult(status, s, picked, p)));
    }
}
