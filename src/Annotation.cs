/*
 * Defines the annotation record stored by the review feature, along with its status and resolution
 * enums. Each enum member's Description holds a resource key that the editor resolves for display.
 * An Annotation holds the creator, creation time, indicator icon key, status, resolution, comment
 * and annotated code reference. It reads and writes itself as one Annotation element in the review
 * namespace: attributes first, then a Comment child, then an empty CodeReference child. ReadAsXml
 * expects exactly the order that WriteAsXml produces.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Xml;

namespace SharpDevelop.Community.Review
{
	[Serializable]
	public enum CodeAnnotationStatus {
		[Description("${res:Community.Review.Status.Active}")]
		Active,
		[Description("${res:Community.Review.Status.Resolved}")]
		Resolved,
		[Description("${res:Community.Review.Status.Closed}")]
		Closed
	}
	
	[Serializable]
	public enum CodeAnnotationResolution {
		[Description("${res:Community.Review.Resolution.None}")]
		None,
		[Description("${res:Community.Review.Resolution.Fixed}")]
		Fixed,
		[Description("${res:Community.Review.Resolution.WontFix}")]
		WontFix,
		[Description("${res:Community.Review.Resolution.ByDesign}")]
		ByDesign
	}
	
	/// <summary>
	/// Represents an annotation. Each <see cref="Annotation" /> encodes information about
	/// the element it is annotating via its <see cref="Reference" /> property.
	/// </summary>
	[Serializable]
	public class Annotation
	{
		private CodeReference reference;
		private string createdBy;
		private DateTime createdDate;
		private string indicatorIcon;
		private CodeAnnotationResolution resolution;
		private CodeAnnotationStatus status;
		private string comment;
		
		public string CreatedBy {
			get {
				return createdBy;
			}
			set {
				createdBy = value;
			}
		}

		public DateTime CreatedDate {
			get {
				return createdDate;
			}
			set {
				createdDate = value;
			}
		}
		
		public CodeAnnotationResolution Resolution {
			get {
				return resolution;
			}
			set {
				resolution = value;
			}
		}

		public CodeAnnotationStatus Status {
			get {
				return status;
			}
			set {
				status = value;
			}
		}
		
		public string IndicatorIcon {
			get {
				// A null icon falls back to the same key the editor preselects, so an unset icon
				// still resolves in the gallery's image list.
				return indicatorIcon ?? "Icons.16x16.Options";
			}
			set {
				indicatorIcon = value;
			}
		}
		
		public string Comment {
			get {
				return comment;
			}
			set {
				comment = value;
			}
		}
		
		/// <summary>
		/// Returns the code reference which is annotated.
		/// </summary>
		public CodeReference Reference {
			get {
				return reference;
			}
			set {
				reference = value;
			}
		}
		
		public Annotation(CodeReference reference)
		{
			this.reference = reference;
			// The creator and creation time are captured at construction; ReadAsXml overwrites
			// both from the stored attributes.
			this.createdBy = Environment.UserName;
			this.createdDate = DateTime.Now;
		}
		
		/// <summary>
		/// Reference stays null here and must be set before WriteAsXml, which dereferences it.
		/// </summary>
		public Annotation() : this(null)
		{
		}
		
		public void ReadAsXml(XmlReader reader)
		{
			if (reader == null) {
				throw new ArgumentNullException("reader");
			}
			// The reader must sit on the Annotation start element in the review namespace;
			// anything else raises an XmlException carrying the found element's local name.
			if (reader.NamespaceURI == Xmlns.Review && reader.LocalName == "Annotation") {
				this.CreatedBy = reader.GetAttribute("CreatedBy");
				DateTime createdDate = DateTime.Now;
				// The date is written with DateTime.ToString and parsed here with TryParse, both
				// under the current culture.
				DateTime.TryParse(reader.GetAttribute("CreatedDate"), out createdDate);
				this.CreatedDate = createdDate;
				this.IndicatorIcon = reader.GetAttribute("IndicatorIcon");
				// Enum.Parse matches stored names against enum member names, so a missing
				// attribute or a renamed member makes reading throw.
				this.Status = (CodeAnnotationStatus) Enum.Parse(typeof(CodeAnnotationStatus), reader.GetAttribute("Status"));
				this.Resolution = (CodeAnnotationResolution) Enum.Parse(typeof(CodeAnnotationResolution), reader.GetAttribute("Resolution"));
				// Moves from the Annotation start tag to the Comment child that ReadElementString
				// consumes.
				reader.Read();
				
				// An empty Comment element, as a null comment is written, reads as an empty string.
				this.Comment = reader.ReadElementString("Comment");
				
				// The CodeReference element must follow Comment directly.
				if (reader.NamespaceURI == Xmlns.Review && reader.LocalName == "CodeReference") {
					this.Reference = new CodeReference((CodeReferenceType) Enum.Parse(typeof(CodeReferenceType), reader.GetAttribute("Type")), reader.GetAttribute("Element"));
					// CodeReference is written without content, so one Read steps past it to the
					// Annotation end tag that ReadEndElement consumes.
					reader.Read();
				} else {
					throw new XmlException(reader.LocalName);
				}
				
				reader.ReadEndElement();
			} else {
				throw new XmlException(reader.LocalName);
			}
		}
		
		public void WriteAsXml(XmlWriter writer)
		{
			if (writer == null) {
				throw new ArgumentNullException("writer");
			}
			writer.WriteStartElement("Annotation", Xmlns.Review);
			writer.WriteAttributeString("CreatedBy", this.CreatedBy);
			writer.WriteAttributeString("CreatedDate", this.CreatedDate.ToString());
			writer.WriteAttributeString("IndicatorIcon", this.IndicatorIcon);
			writer.WriteAttributeString("Status", this.Status.ToString());
			writer.WriteAttributeString("Resolution", this.Resolution.ToString());
			
			writer.WriteStartElement("Comment", Xmlns.Review);
			// A null Comment writes nothing, leaving an empty element.
			writer.WriteString(this.Comment);
			writer.WriteEndElement();
			
			writer.WriteStartElement("CodeReference", Xmlns.Review);
			writer.WriteAttributeString("Type", this.Reference.ReferenceType.ToString());
			writer.WriteAttributeString("Element", this.Reference.ElementText);
			writer.WriteEndElement();
			writer.WriteEndElement();
		}
		
		/// <summary>
		/// Builds a one-line summary of creator, date, resolution and status separated by " | ",
		/// ending with a trailing separator and a newline, e.g. "user | &lt;date&gt; | None |
		/// Active | ". Comment and Reference are left out.
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(this.CreatedBy);
			sb.Append(" | ");
			sb.Append(this.CreatedDate);
			sb.Append(" | ");
			sb.Append(this.Resolution);
			sb.Append(" | ");
			sb.Append(this.Status);
			sb.Append(" | ");
			sb.AppendLine();
			return sb.ToString();
		}
	}
}
