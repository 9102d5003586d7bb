namespace SharpDevelop.Community.Review {
    using System;
    using System.Collections.Generic;
    using System.Xml;
    using System.Collections.ObjectModel;
    
    
    /// <summary>
    /// Keeps a per-reference count and a list of distinct references sorted by element text, both
    /// updated through the Collection hooks so every add and remove path stays in step.
    /// </summary>
    public class AnnotationList : Collection<Annotation> {
        
        private Dictionary<CodeReference, int> counter = new Dictionary<CodeReference,int>();
        
        private SortedList<string, CodeReference> uniqueReferences = new SortedList<string, CodeReference>();
        
        public void AddRange(IEnumerable<Annotation> annotations) {
            if (annotations == null) {
                throw new ArgumentNullException("annotations");
            }
            foreach (Annotation annotation in annotations) {
                this.Add(annotation);
            }
        }
        
        protected override void InsertItem(int index, Annotation item) {
            base.InsertItem(index, item);
            CodeReference reference = item.Reference;
            int count = 0;
            // TryGetValue leaves count at 0 for a reference not yet seen, so the first annotation
            // for it stores 1.
            counter.TryGetValue(reference, out count);
            counter[reference] = (count + 1);
            // Uniqueness here is by element text alone, so two references with equal text but
            // different reference types share one entry, and the first one added wins.
            if (uniqueReferences.ContainsKey(reference.ElementText) == false) {
                uniqueReferences.Add(reference.ElementText, reference);
            }
        }
        
        protected override void ClearItems() {
            base.ClearItems();
            uniqueReferences.Clear();
            counter.Clear();
        }
        
        protected override void RemoveItem(int index) {
            Annotation item = this[index];
            CodeReference reference = item.Reference;
            // Removing an item whose reference was never counted throws KeyNotFoundException
            // before the list changes.
            int count = (counter[reference] - 1);
            counter[reference] = count;
            // The sorted entry is dropped only when the last annotation for that reference goes,
            // which keeps the dropdown in step with what is stored; another reference with the same
            // element text and annotations left then takes the entry over.
            if (count == 0) {
                uniqueReferences.Remove(reference.ElementText);
                foreach (KeyValuePair<CodeReference, int> other in counter) {
                    if ((other.Value > 0) && (other.Key.ElementText == reference.ElementText)) {
                        uniqueReferences[reference.ElementText] = other.Key;
                    }
                }
            }
            base.RemoveItem(index);
        }
        
        /// <summary>
        /// Replacing an item is refused because the old and new references would both need their
        /// counts adjusted.
        /// </summary>
        protected override void SetItem(int index, Annotation item) {
            // We won't support this because it's hard to update
            // the count dictionary after it's been already set
            throw new NotSupportedException();
        }
        
        /// <summary>
        /// Gets all code references, sorted by element text
        /// </summary>
        public IList<CodeReference> UniqueReferences {
            get {
                // Returns the live value list of the SortedList, so it changes as annotations are
                // added or removed.
                return uniqueReferences.Values;
            }
        }
        
        /// <summary>
        /// Reads the AnnotationList from an XML stream (<see cref="XmlReader" />)
        /// </summary>
        public void ReadAsXml(XmlReader reader) {
            if (reader == null) {
                throw new ArgumentNullException("reader");
            }
            // Read past the root element and let the consumer
            // handle it
            reader.MoveToContent();
            bool emptyRoot = reader.IsEmptyElement;
            reader.ReadStartElement("Review", Xmlns.Review);
            // An empty root has no children and no end tag, so the loop below must not run.
            if (emptyRoot) {
                return;
            }
            // Reads one annotation per pass until the closing root element or the end of the
            // stream.
            while ((reader.EOF == false) 
                        && ((reader.LocalName != "Review") 
                        || (reader.NodeType != XmlNodeType.EndElement))) {
                reader.MoveToContent();
                try {
                    Annotation annotation = new Annotation();
                    annotation.ReadAsXml(reader);
                    this.Add(annotation);
                }
                catch (Exception ex) {
                    // Any failure inside an annotation is rewrapped with the reader's line and
                    // column, which assumes the reader supplies line info.
                    IXmlLineInfo info = (reader as IXmlLineInfo);
                    throw new XmlException("A parse exception occurred.", ex, info.LineNumber, info.LinePosition);
                }
            }
        }
        
        /// <summary>
        /// Writes the AnnotationList to an XML stream (<see cref="XmlWriter" />)
        /// </summary>
        public void WriteAsXml(XmlWriter writer) {
            if (writer == null) {
                throw new ArgumentNullException("writer");
            }
            writer.WriteStartElement("Review", Xmlns.Review);
            foreach (Annotation annotation in this) {
                annotation.WriteAsXml(writer);
            }
            writer.WriteEndElement();
        }
    }
}
