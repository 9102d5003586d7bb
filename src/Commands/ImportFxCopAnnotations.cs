/*
 * Turns the code analysis log that sits beside the current project's output assembly into
 * annotations and appends them to the open solution's store. An embedded XSLT rewrites the log
 * into the review XML format in a temporary file. AnnotationList.ReadAsXml then parses that file,
 * and the results are added with a single AddRange, after which the pad is reset to its empty
 * state.
 */
namespace SharpDevelop.Community.Review.Commands {
    using System.Xml.Xsl;
    using ICSharpCode.SharpDevelop.Project;
    using System.Xml;
    using System.IO;
    
    /// <summary>
    /// Imports FxCop annotations from the FxCop report that lies
    /// next to the output assembly of the current project
    /// (.CodeAnalysisLog.xml).
    /// </summary>
    internal class ImportFxCopAnnotations : BaseAnnotationCommand {
        
        /// <summary>
        /// For example, "bin\App.dll" gives "bin\App.dll.CodeAnalysisLog.xml"; there is no path
        /// without a current project.
        /// </summary>
        public static string GetFxCopFile() {
            IProject project = ProjectService.CurrentProject;
            if (project == null) {
                return null;
            }
            return (project.OutputAssemblyFullPath + ".CodeAnalysisLog.xml");
        }
        
        /// <summary>
        /// Enabled only while a project is current and its log file exists; this is re-checked
        /// whenever the pad's toolbar is updated.
        /// </summary>
        public override bool IsEnabled {
            get {
                return (ProjectService.CurrentProject != null) 
                            && File.Exists(GetFxCopFile());
            }
            set {
            }
        }
        
        /// <summary>
        /// Runs the command
        /// </summary>
        public override void Run() {
            IProject currentProject = ProjectService.CurrentProject;
            if ((currentProject == null) 
                        || (File.Exists(GetFxCopFile()) == false)) {
                return;
            }
            string resultsFile = GetFxCopFile();
            XmlTextReader fxcopResultReader = new XmlTextReader(resultsFile);
            // DTDs are ignored and no resolver is set, so external references inside the log are
            // not fetched.
            fxcopResultReader.DtdProcessing = DtdProcessing.Ignore;
            fxcopResultReader.XmlResolver = null;
            XslCompiledTransform annotationsTransform = new XslCompiledTransform();
            using (Stream styleReader = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Resources.fxcop-to-annotations.xslt")) {
                annotationsTransform.Load(XmlReader.Create(styleReader), XsltSettings.Default, new XmlUrlResolver());
            }
            string temp = Path.GetTempFileName();
            using (fxcopResultReader)
            using (Stream writer = File.Create(temp)) {
                XmlTextWriter annotationsWriter = new XmlTextWriter(writer, System.Text.Encoding.UTF8);
                annotationsTransform.Transform(fxcopResultReader, annotationsWriter);
            }
            // The whole file is parsed into a separate list first. A malformed entry therefore
            // throws an XmlException from ReadAsXml before anything reaches the store.
            using (XmlReader annotations = XmlReader.Create(temp)) {
                AnnotationList newAnnotations = new AnnotationList();
                newAnnotations.ReadAsXml(annotations);
                AnnotationsService.GetOrCreateStore().Annotations.AddRange(newAnnotations);
                // The imported annotations are not saved here; the service writes them when the
                // solution is saved or closed.
                AnnotationsGalleryPad.Instance.ShowAnnotations(null);
            }
            File.Delete(temp);
        }
    }
}
