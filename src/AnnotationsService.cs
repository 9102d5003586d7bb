/*
 * Keeps one annotation store for the open solution, cached together with the solution it was
 * loaded for, and ties that store to solution events. GetOrCreateStore builds and loads a new
 * store from a ".review" file next to the solution whenever the open solution differs from the
 * cached one. Closing a solution saves and drops the cache and empties the pad, saving writes the
 * store, and loading shows the alphabetically first annotated element. The static constructor has
 * to run before those events fire, which the gallery pad's constructor forces.
 */
namespace SharpDevelop.Community.Review {
    using ICSharpCode.SharpDevelop.Project;
    using System.IO;
    using System;
    using System.Collections.Generic;
    
    internal static class AnnotationsService {
        
        private static Solution solution;
        
        private static AnnotationStore annotationsStore;
        
        static AnnotationsService() {
            // Be careful of the order of events being subscribed.
            ProjectService.SolutionClosing += new EventHandler<SolutionEventArgs>(
                        delegate(object sender, SolutionEventArgs e) {
                            // Saves before the fields are cleared; with both set to null, the next
                            // GetOrCreateStore call builds and loads a fresh store.
                            SaveStore();
                            annotationsStore = null;
                            solution = null;
                            AnnotationsGalleryPad.Instance.ShowAnnotations(null);
                        });
            ProjectService.SolutionSaved += new EventHandler<SolutionEventArgs>(
                        delegate(object sender, SolutionEventArgs e) {
                            SaveStore();
                        });
            ProjectService.SolutionLoaded += new EventHandler<SolutionEventArgs>(
                        delegate(object sender, SolutionEventArgs e) {
                            ShowDefaultAnnotations();
                        });
        }
        
        /// <summary>
        /// For example, "App.sln" gives "App.review" in the same folder.
        /// </summary>
        public static string GetStoreFileName(Solution solution) {
            // The annotations are stored in the .review
            // file with the same base name as the solution
            return Path.ChangeExtension(solution.FileName, ".review");
        }
        
        public static AnnotationStore GetOrCreateStore() {
            // Reuses the cached store while the open solution is unchanged. While no solution has
            // been loaded both sides are null, so the cached null store is returned.
            if (ProjectService.OpenSolution == solution) {
                return annotationsStore;
            }
            annotationsStore = new XmlFileAnnotationStore(GetStoreFileName(ProjectService.OpenSolution));
            // The solution is recorded only after Load returns, so a throwing Load leaves the
            // cache stale and the next call loads again.
            annotationsStore.Load(null);
            solution = ProjectService.OpenSolution;
            return annotationsStore;
        }
        
        /// <summary>
        /// This is a lazy iterator, so nothing is filtered until the gallery enumerates it. A null
        /// store yields nothing, and a match needs an equal reference type and element text.
        /// </summary>
        internal static IEnumerable<Annotation> FilterForAnnotations(
                    IEnumerable<Annotation> store, 
                    CodeReference reference) {
            if (store != null) {
                foreach (Annotation annotation in store) {
                    if (object.Equals(annotation.Reference, reference)) {
                        yield return annotation;
                    }
                }
            }
        }
        
        public static void SaveStore() {
            GetOrCreateStore().Save(null);
        }
        
        /// <summary>
        /// UniqueReferences is sorted by element text, so index 0 is the alphabetically first
        /// element. With no annotations the reference stays null and the pad shows its empty state.
        /// </summary>
        public static void ShowDefaultAnnotations() {
            AnnotationStore store = GetOrCreateStore();
            CodeReference initialReference = null;
            if (store.Annotations.UniqueReferences.Count > 0) {
                initialReference = store.Annotations.UniqueReferences[0];
            }
            AnnotationsGalleryPad.Instance.ShowAnnotations(initialReference);
        }
    }
}
