/*
 * Tests that an FxCop report lying beside the project's output assembly becomes annotations. The
 * report holds three messages: one on the namespace, one on AnnotationList and one on its
 * ClearItems method. The import button is expected to be enabled only while such a report exists
 * when the solution loads.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ICSharpCode.SharpDevelop.Gui.ClassBrowser;
using ICSharpCode.SharpDevelop.Project;
using SharpDevelop.Community.Review;
using Xunit;

namespace Review.Tests
{
	public class ImportTests : HostTest
	{
		const string Report = @"<?xml version='1.0' encoding='utf-8'?>
<FxCopReport Version='1.36'><Targets><Target Name='Review.dll'><Modules><Module Name='review.dll'><Namespaces>
 <Namespace Name='SharpDevelop.Community.Review'>
  <Messages><Message TypeName='AvoidNamespacesWithFewTypes' CheckId='CA1020' Created='2026-12-01 10:00:00Z'><Issue Level='Warning'>Few types.</Issue></Message></Messages>
  <Types><Type Name='AnnotationList' Kind='Class'>
   <Messages><Message TypeName='IdentifiersShouldHaveCorrectSuffix' CheckId='CA1710' Created='2026-12-01 10:00:00Z'><Issue Level='Error'>Rename it.</Issue></Message></Messages>
   <Members><Member Name='#ClearItems()' Kind='Method'>
    <Messages><Message TypeName='MarkMembersAsStatic' CheckId='CA1822' Created='2026-12-02 11:30:00Z'><Issue Level='Warning'>Make it static.</Issue></Message></Messages>
   </Member></Members>
  </Type></Types>
 </Namespace>
</Namespaces></Module></Modules></Target></Targets></FxCopReport>";
		
		[Fact]
		public void ImportsReportBesideOutputAssembly()
		{
			// The Review project's output is expected to resolve to the test's base directory, so
			// the report is written there. The finally block deletes it again so that other tests
			// start with import disabled.
			string reportFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Review.dll.CodeAnalysisLog.xml");
			try {
				Open();
				ToolStripItem import = PadToolbar.Items["ImportFxCopAnnotations"];
				Assert.False(import.Enabled);
				File.WriteAllText(reportFile, Report);
				// Loading the solution again is what lets the import button re-check whether the
				// report exists.
				ProjectService.LoadSolution(SolutionFile);
				Assert.True(import.Enabled);
				import.PerformClick();
				// Opening the report with FileShare.None succeeds only if the import has closed
				// it.
				File.Open(reportFile, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
				
				Select("Review", typeof(AnnotationList), "ClearItems");
				// The member reference built from the browser node must equal the one the importer
				// derives from '#ClearItems()'.
				CodeReference member = CodeReference.FromMember(((MemberNode) ClassBrowserPad.Instance.TreeView.SelectedNode).Member);
				Assert.Equal(new[] {
				             	new CodeReference(CodeReferenceType.Namespace, "SharpDevelop.Community.Review"),
				             	new CodeReference(CodeReferenceType.Type, "SharpDevelop.Community.Review.AnnotationList"),
				             	member }, Stored.Select(a => a.Reference));
				Annotation last = Stored.Last();
				// The comment is formed as the CheckId, the TypeName and then the issue text. The
				// Created attribute is read as UTC.
				Assert.Equal("CA1822 MarkMembersAsStatic: Make it static.", last.Comment);
				Assert.Equal("FxCop", last.CreatedBy);
				Assert.Equal(new DateTime(2026, 12, 2, 11, 30, 0, DateTimeKind.Utc), last.CreatedDate.ToUniversalTime());
				Assert.Equal("Community.Icons.ImportFxCopAnnotations", last.IndicatorIcon);
			} finally {
				File.Delete(reportFile);
			}
		}
	}
}
