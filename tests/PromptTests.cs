/*
 * Tests the Editor's prompt methods against scripted command-line input. Each test opens a.dwg,
 * queues answer lines with Answer, and checks the status and value each prompt returns. The cases
 * cover points, corners, strings, keywords, integers, doubles, distances and angles; the empty,
 * cancel, invalid and used-up input statuses; the prompt parser's argument checks; and the
 * point-prompt events before and after their handlers are removed.
 */
using System;
using NordaRia.EditorInput;
using NordaRia.ApplicationServices;
using Xunit;

namespace NordaRia.Tests
{
    public sealed class PromptTests : HostTest
    {
        /// <summary>
        /// The host opens the document first, so the Editor returned belongs to the document now
        /// active.
        /// </summary>
        private static Editor OpenEditor()
        {
            Host.OpenDocument("a.dwg");
            return Application.DocumentManager.MdiActiveDocument.Editor;
        }

        [Fact]
        public void GetPointReturnsTypedPoint()
        {
            Editor ed = OpenEditor();
            Answer("1,2,3");
            PromptPointResult r = ed.GetPoint("Base point: ");
            Assert.Equal(PromptStatus.OK, r.Status);
            Assert.Equal(new Geometry.Point3d(1, 2, 3), r.Value);
            // The prompt text goes to the host's output, which the base class captures in Echo.
            Assert.Contains("Base point: ", Echo.ToString());
        }

        [Fact]
        public void GetCornerReturnsTypedPoint()
        {
            Editor ed = OpenEditor();
            Answer("4,5");
            PromptPointResult r = ed.GetCorner("Other corner: ", new Geometry.Point3d(0, 0, 0));
            // Two typed coordinates give a point with z set to 0.
            Assert.Equal(new Geometry.Point3d(4, 5, 0), r.Value);
        }

        [Fact]
        public void GetStringReturnsTypedLine()
        {
            Editor ed = OpenEditor();
            Answer("hello world");
            PromptResult r = ed.GetString("Text: ");
            Assert.Equal(PromptStatus.OK, r.Status);
            Assert.Equal("hello world", r.StringResult);
        }

        [Fact]
        public void GetKeywordsPromptsWithItsKeywords()
        {
            Editor ed = OpenEditor();
            // maybe is not a keyword, so the first prompt returns Error; the second prompt reads
            // no and returns the keyword as No.
            Answer("maybe", "no");
            Assert.Equal(PromptStatus.Error, ed.GetKeywords("Save? ", new[] { "Yes", "No" }).Status);
            PromptResult r = ed.GetKeywords("Save? ", new[] { "Yes", "No" });
            Assert.Equal(PromptStatus.OK, r.Status);
            Assert.Equal("No", r.StringResult);
        }

        [Fact]
        public void GetIntegerAndDoubleReturnNumbers()
        {
            Editor ed = OpenEditor();
            Answer("42", "2.5");
            Assert.Equal(42, ed.GetInteger("Count: ").Value);
            Assert.Equal(2.5, ed.GetDouble("Scale: ").Value);
        }

        [Fact]
        public void GetDistanceTakesNumberOrTwoPoints()
        {
            Editor ed = OpenEditor();
            // A number is the distance itself; two points give the length between them, and (1,1)
            // to (4,5) is the square root of 9 + 16, which is 5.
            Answer("7", "1,1", "4,5");
            Assert.Equal(7, ed.GetDistance("Distance: ").Value);
            Assert.Equal(5, ed.GetDistance("Distance: ").Value, 9);
        }

        [Fact]
        public void GetAngleTakesDegreesOrTwoPoints()
        {
            Editor ed = OpenEditor();
            // A typed number is read as degrees and returned in radians, so 90 gives pi/2; the
            // points (0,0) then (-1,0) point along negative x, giving pi.
            Answer("90", "0,0", "-1,0");
            Assert.Equal(Math.PI / 2, ed.GetAngle("Angle: ").Value, 9);
            Assert.Equal(Math.PI, ed.GetAngle("Angle: ").Value, 9);
        }

        [Fact]
        public void KeywordByLocalOrGlobalNameReturnsGlobalName()
        {
            Editor ed = OpenEditor();
            PromptPointOptions opt = new PromptPointOptions("Next point: ");
            // The global name is Close and the local name Fermer; typing either, in any case,
            // returns Close with Keyword status, and a point typed after them gives OK.
            opt.Keywords.Add("Close", "Fermer", "Fermer", true, true);
            Answer("fermer", "close", "2,2");
            foreach (int i in new[] { 0, 1 })
            {
                PromptPointResult k = ed.GetPoint(opt);
                Assert.Equal(PromptStatus.Keyword, k.Status);
                Assert.Equal("Close", k.StringResult);
            }
            Assert.Equal(PromptStatus.OK, ed.GetPoint(opt).Status);
        }

        [Fact]
        public void EmptyIsNoneCancelAndEndOfInputCancelOtherTextError()
        {
            Editor ed = OpenEditor();
            // An empty line gives None, *Cancel* gives Cancel, and text that is no integer gives
            // Error; the fourth prompt, with no answers left, gives Cancel.
            Answer("", "*Cancel*", "abc");
            Assert.Equal(PromptStatus.None, ed.GetInteger("N: ").Status);
            Assert.Equal(PromptStatus.Cancel, ed.GetInteger("N: ").Status);
            Assert.Equal(PromptStatus.Error, ed.GetInteger("N: ").Status);
            Assert.Equal(PromptStatus.Cancel, ed.GetInteger("N: ").Status);
        }

        [Fact]
        public void PromptParserRejectsMissingBracketsAndCountMismatch()
        {
            // Keywords with no bracketed list in the message throw, and so does one keyword
            // against the two listed in brackets.
            Assert.Throws<ArgumentException>(() => new PromptParser().Parse("Pick: ", "Y N"));
            Assert.Throws<ArgumentException>(() => new PromptParser().Parse("Pick [Yes/No]: ", "Y"));
        }

        [Fact]
        public void PromptEventsCarryOptionsAndResultUntilRemoved()
        {
            Editor ed = OpenEditor();
            PromptPointOptionsEventArgs prompting = null;
            PromptPointResultEventArgs prompted = null;
            PromptPointOptionsEventHandler before = (s, e) => prompting = e;
            PromptPointResultEventHandler after = (s, e) => prompted = e;
            ed.PromptingForPoint += before;
            ed.PromptedForPoint += after;
            // Removing a lambda that was never added must not drop before.
            ed.PromptingForPoint -= (s, e) => { };
            PromptPointOptions opt = new PromptPointOptions("Base point: ");
            opt.Keywords.Add("Undo", "Undo", "Undo", true, true);
            // 3,4 answers the first prompt; 5,6 stays queued for the prompt made after the
            // handlers are removed.
            Answer("3,4", "5,6");
            ed.GetPoint(opt);
            Assert.Equal("Base point: ", prompting.Options.Message);
            Assert.Equal("Undo", prompting.Options.Keywords[0].GlobalName);
            Assert.Equal(new Geometry.Point3d(3, 4, 0), prompted.Result.Value);

            ed.PromptingForPoint -= before;
            ed.PromptedForPoint -= after;
            // With both handlers gone, the host keeps no input-context reactor for the document,
            // and the next prompt reaches neither handler.
            Assert.Empty(Host.InputContextReactors(Host.ActiveDocument));
            prompting = null;
            prompted = null;
            ed.GetPoint(opt);
            Assert.Null(prompting);
            Assert.Null(prompted);
        }
    }
}
