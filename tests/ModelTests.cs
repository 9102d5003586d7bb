/*
 * Tests the review model without the host: an annotation list's XML round trip and parse errors,
 * its grouping by reference, the file store's save with backup and reload, the code reference
 * texts built from reflected members, and the mapping between reference types and prefix
 * characters. NewAnnotation builds the annotations the tests share, and Read parses a string
 * through ReadAsXml. Test parallelization is switched off for the whole assembly.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using ICSharpCode.SharpDevelop.Dom;
using SharpDevelop.Community.Review;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Review.Tests
{
	public class ModelTests
	{
		/// <summary>
		/// Every field gets a non-default value so a field lost in writing or reading fails the
		/// round trip; only the element text and comment vary.
		/// </summary>
		static Annotation NewAnnotation(string element, string comment)
		{
			Annotation a = new Annotation(new CodeReference(CodeReferenceType.Method, element));
			a.CreatedBy = "ann";
			a.CreatedDate = new DateTime(2026, 3, 4, 5, 6, 7);
			a.IndicatorIcon = "Icons.16x16.Warning";
			a.Status = CodeAnnotationStatus.Resolved;
			a.Resolution = CodeAnnotationResolution.WontFix;
			a.Comment = comment;
			return a;
		}
		
		static AnnotationList Read(string xml)
		{
			AnnotationList list = new AnnotationList();
			// Exceptions from ReadAsXml reach the caller unchanged, which the malformed-input test
			// relies on.
			list.ReadAsXml(XmlReader.Create(new StringReader(xml)));
			return list;
		}
		
		[Fact]
		public void WrittenListReadsBackWithEveryField()
		{
			AnnotationList list = new AnnotationList();
			list.Add(NewAnnotation("N.C.M(System.Int32)", "first"));
			list.Add(NewAnnotation("N.C.P", ""));
			// Both the empty and the null comment read back as "", hence the ?? "" in the
			// comparison below.
			list.Add(NewAnnotation("N.C.Q", null));
			StringWriter text = new StringWriter();
			using (XmlWriter writer = XmlWriter.Create(text)) {
				list.WriteAsXml(writer);
			}
			AnnotationList read = Read(text.ToString());
			Assert.Equal(3, read.Count);
			for (int i = 0; i < 3; i++) {
				// Comparing by index also checks that reading keeps the written order.
				Assert.Equal(list[i].Reference, read[i].Reference);
				Assert.Equal(list[i].Comment ?? "", read[i].Comment);
				Assert.Equal("ann", read[i].CreatedBy);
				Assert.Equal(list[i].CreatedDate, read[i].CreatedDate);
				Assert.Equal("Icons.16x16.Warning", read[i].IndicatorIcon);
				Assert.Equal(CodeAnnotationStatus.Resolved, read[i].Status);
				Assert.Equal(CodeAnnotationResolution.WontFix, read[i].Resolution);
			}
		}
		
		[Fact]
		public void MalformedAnnotationThrowsWithLineInfo()
		{
			string xml = "<Review xmlns='" + SharpDevelop.Community.Xmlns.Review + "'>\n<Annotation CreatedBy='a' Status='Bogus' Resolution='None'><Comment>c</Comment></Annotation></Review>";
			XmlException ex = Assert.Throws<XmlException>(() => Read(xml));
			Assert.Equal(2, ex.LineNumber);
			Assert.IsType<ArgumentException>(ex.InnerException);
			// A self-closing first annotation is an error too, not an empty list.
			xml = "<Review xmlns='" + SharpDevelop.Community.Xmlns.Review + "'><Annotation CreatedBy='a' Status='Active' Resolution='None'/></Review>";
			Assert.Throws<XmlException>(() => Read(xml));
		}
		
		[Fact]
		public void RemovingLastAnnotationOfReferenceDropsIt()
		{
			AnnotationList list = new AnnotationList();
			Annotation a = NewAnnotation("N.C.M", "a"), b = NewAnnotation("N.C.M", "b"), c = NewAnnotation("A.B", "c");
			list.AddRange(new[] { a, b, c });
			// a and b share one reference, so two references remain, ordered A.B before N.C.M even
			// though A.B was added last.
			Assert.Equal(new[] { "A.B", "N.C.M" }, list.UniqueReferences.Select(r => r.ElementText));
			list.Remove(a);
			// b still uses N.C.M, so the reference stays until its last annotation goes.
			Assert.Equal(2, list.UniqueReferences.Count);
			list.Remove(b);
			Assert.Equal(new[] { "A.B" }, list.UniqueReferences.Select(r => r.ElementText));
		}
		
		[Fact]
		public void XmlFileStoreSavesKeepsBackupAndLoads()
		{
			// A Guid name keeps separate runs from sharing a file.
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".review");
			try {
				XmlFileAnnotationStore store = new XmlFileAnnotationStore(file);
				store.Annotations.Add(NewAnnotation("N.C.M", "one"));
				store.Save(null);
				string first = File.ReadAllText(file);
				store.Annotations.Add(NewAnnotation("N.C.M", "two"));
				store.Save(null);
				// The second Save must leave the first save's exact text in the file with "~"
				// appended.
				Assert.Equal(first, File.ReadAllText(file + "~"));
				XmlFileAnnotationStore loaded = new XmlFileAnnotationStore(file);
				loaded.Load(null);
				Assert.Equal(new[] { "one", "two" }, loaded.Annotations.Select(x => x.Comment));
			} finally {
				// Runs even when an assertion fails, so neither the store file nor its backup is
				// left in the temp folder.
				File.Delete(file);
				File.Delete(file + "~");
			}
		}
		
		/// <summary>
		/// Holds one member of each kind, with a generic arity, a ref, an array and an optional
		/// parameter, so each text rule below is checked.
		/// </summary>
		public class Sample<T>
		{
			public void Generic<U, V>(ref int count, string[] names, double scale = 1) { }
			public int this[string key, int index] { get { return 0; } }
			public int field;
			public event EventHandler Changed { add { } remove { } }
		}
		
		static IMember Member(string name)
		{
			// Each name matches one member of Sample, so [0] is that member.
			return ReflectionMember.Create(typeof(Sample<>).GetMember(name)[0]);
		}
		
		[Fact]
		public void CodeReferenceFactoriesGiveDocumentedText()
		{
			string type = "Review.Tests.ModelTests+Sample`1";
			CodeReference method = CodeReference.FromMethod((IMethod) Member("Generic"));
			// The expected text shows the nested type with '+', generic arities as `1 and `2, ref
			// as @, arrays as [] and the optional parameter followed by !.
			Assert.Equal(type + ".Generic`2(System.Int32@,System.String[],System.Double!)", method.ElementText);
			Assert.Equal(method, CodeReference.FromMember(Member("Generic")));
			Assert.Equal(new CodeReference(CodeReferenceType.Property, type + ".Item(System.String,System.Int32)"), CodeReference.FromMember(Member("Item")));
			Assert.Equal(new CodeReference(CodeReferenceType.Field, type + ".field"), CodeReference.FromMember(Member("field")));
			Assert.Equal(new CodeReference(CodeReferenceType.Event, type + ".Changed"), CodeReference.FromMember(Member("Changed")));
			Assert.Equal(new CodeReference(CodeReferenceType.Type, type), CodeReference.FromClass(new ReflectionClass(typeof(Sample<>))));
			// Equality takes the reference type into account, not only the text.
			Assert.NotEqual(new CodeReference(CodeReferenceType.Field, "A"), new CodeReference(CodeReferenceType.Event, "A"));
		}
		
		[Fact]
		public void GetPrefixMapsBothWays()
		{
			foreach (CodeReferenceType t in new[] { CodeReferenceType.Type, CodeReferenceType.Field, CodeReferenceType.Method, CodeReferenceType.Property, CodeReferenceType.Event, CodeReferenceType.Namespace, CodeReferenceType.Project }) {
				// The first character of each type's prefix must map back to the same type.
				Assert.Equal(t, CodeReference.GetPrefix(CodeReference.GetPrefix(t)[0]));
			}
			// An unknown character maps to Invalid, and Invalid maps to "!".
			Assert.Equal(CodeReferenceType.Invalid, CodeReference.GetPrefix('x'));
			Assert.Equal("!", CodeReference.GetPrefix(CodeReferenceType.Invalid));
		}
	}
}
