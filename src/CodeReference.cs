namespace SharpDevelop.Community.Review {
    using ICSharpCode.Core;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;
    using ICSharpCode.SharpDevelop;
    using ICSharpCode.SharpDevelop.Dom;
    using ICSharpCode.SharpDevelop.Project;
    
    /// <summary>
    /// Represents a code reference
    /// </summary>
    /// <remarks>
    /// A code reference consists of a reference type (type of code element) and
    /// the element identifier.
    /// </remarks>
    public class CodeReference {
        
        private CodeReferenceType referenceType;
        
        private string elementText;

        /// <summary>
        /// Gets or sets the type of element in this code reference
        /// </summary>
        public CodeReferenceType ReferenceType {
            get {
                return referenceType;
            }
            set {
                referenceType = value;
            }
        }

        /// <summary>
        /// Gets or sets the literal element text
        /// </summary>
        public string ElementText {
            get {
                return elementText;
            }
            set {
                elementText = value;
            }
        }

        /// <summary>
        /// Obtains the appropriate image
        /// </summary>
        internal Image DefaultImage {
            // Picks an icon from the class browser image list by fixed index for each reference
            // type, with a separate resource bitmap for projects.
            get {
                ImageList.ImageCollection images = ClassBrowserIconService.ImageList.Images;
                switch (this.ReferenceType) {
                    case CodeReferenceType.Event:
                        return images[50];
                    case CodeReferenceType.Field:
                        return images[42];
                    case CodeReferenceType.Method:
                        return images[34];
                    case CodeReferenceType.Namespace:
                        return images[3];
                    case CodeReferenceType.Project:
                        return ResourceService.GetBitmap("ProjectBrowser.MissingProject");
                    case CodeReferenceType.Property:
                        return images[38];
                    case CodeReferenceType.Type:
                        return images[18];
                }
                return images[13];
            }
        }

        /// <summary>
        /// Protected constructor.  Use one of the factory methods in order to
        /// create a code reference
        /// </summary>
        protected CodeReference() {
        }
        
        /// <summary>
        /// Creates a new code reference
        /// </summary>
        /// <param name="referenceType">Type of code element being referenced</param>
        /// <param name="elementText"></param>
        public CodeReference(CodeReferenceType referenceType, string elementText) {
            // Spaces are removed from the element text, so "A, B" and "A,B" give equal references;
            // null becomes an empty string.
            this.referenceType = referenceType;
            if (elementText == null) {
                this.elementText = string.Empty;
            }
            else {
                this.elementText = elementText.Replace(" ", null);
            }
        }
        
        public static CodeReference FromClass(IClass @class) {
            if (@class == null) {
                throw new ArgumentNullException("class");
            }
            return new CodeReference(CodeReferenceType.Type, @class.DotNetName);
        }
        
        /// <summary>
        /// Creates a code reference from an event
        /// </summary>
        /// <param name="event">Event information</param>
        public static CodeReference FromEvent(IEvent @event) {
            if (@event == null) {
                throw new ArgumentNullException("event");
            }
            return new CodeReference(CodeReferenceType.Event, @event.DotNetName);
        }
        
        /// <summary>
        /// Creates a code reference from a field
        /// </summary>
        public static CodeReference FromField(IField field) {
            if (field == null) {
                throw new ArgumentNullException("field");
            }
            return new CodeReference(CodeReferenceType.Field, field.DotNetName);
        }
        
        /// <summary>
        /// Creates a code reference from a class member
        /// </summary>
        /// <param name="member">Type of class member</param>
        public static CodeReference FromMember(IMember member) {
            if (member == null) {
                throw new ArgumentNullException("member");
            }
            IMethod method = (member as IMethod);
            if (method == null) {
                IProperty property = (member as IProperty);
                if (property == null) {
                    IField field = (member as IField);
                    if (field == null) {
                        IEvent @event = (member as IEvent);
                        if (@event == null) {
                            // Returns null for any member that is not a method, property, field or
                            // event.
                            return null;
                        }
                        return FromEvent(@event);
                    }
                    else {
                        return FromField(field);
                    }
                }
                else {
                    return FromProperty(property);
                }
            }
            else {
                return FromMethod(method);
            }
        }
        
        /// <summary>
        /// Creates a code reference from a method in a class
        /// </summary>
        public static CodeReference FromMethod(IMethod method) {
            if (method == null) {
                throw new ArgumentNullException("method");
            }
            // We need the type parameter count and the parameters in the name
            StringBuilder memberName = new StringBuilder();
            if ((method.Namespace != null) 
                        && (0 < method.Namespace.Length)) {
                memberName.Append(method.Namespace);
                memberName.Append('.');
            }
            memberName.Append(method.Name.Replace('.', '#'));
            // For example, a method with two type parameters and one int parameter ends in
            // "`2(System.Int32)".
            if (0 < method.TypeParameters.Count) {
                memberName.Append('`').Append(method.TypeParameters.Count);
            }
            // With no parameters the brackets are left out, so overloads without parameters
            // compare equal by name.
            if (0 < method.Parameters.Count) {
                memberName.Append('(');
                AppendParameters(memberName, method.Parameters);
                memberName.Append(')');
            }
            return new CodeReference(CodeReferenceType.Method, memberName.ToString());
        }
        
        /// <summary>
        /// Creates a code reference from a project
        /// </summary>
        /// <param name="project">Project being referenced</param>
        public static CodeReference FromProject(IProject project) {
            if (project == null) {
                throw new ArgumentNullException("project");
            }
            return new CodeReference(CodeReferenceType.Project, project.Name);
        }
        
        /// <summary>
        /// Creates a code reference from a namespace
        /// </summary>
        /// <param name="namespaceName">Name of the namespace</param>
        public static CodeReference FromNamespace(string namespaceName) {
            if (namespaceName == null) {
                throw new ArgumentNullException("namespaceName");
            }
            return new CodeReference(CodeReferenceType.Namespace, namespaceName);
        }
        
        /// <summary>
        /// Creates a code reference from a property
        /// </summary>
        /// <param name="property">Property being referenced</param>
        public static CodeReference FromProperty(IProperty property) {
            if (property == null) {
                throw new ArgumentNullException("property");
            }
            // We need the parameters in the name
            StringBuilder memberName = new StringBuilder();
            if ((property.Namespace != null) 
                        && (0 < property.Namespace.Length)) {
                memberName.Append(property.Namespace);
                memberName.Append('.');
            }
            memberName.Append(property.Name.Replace('.', '#'));
            if (0 < property.Parameters.Count) {
                memberName.Append('(');
                AppendParameters(memberName, property.Parameters);
                memberName.Append(')');
            }
            return new CodeReference(CodeReferenceType.Property, memberName.ToString());
        }
        
        /// <summary>
        /// Converts a type (such as a field type or parameter type) to a code
        /// reference
        /// </summary>
        public static CodeReference FromType(IReturnType type) {
            if (type == null) {
                throw new ArgumentNullException("type");
            }
            return new CodeReference(CodeReferenceType.Type, type.DotNetName);
        }

        /// <summary>
        /// Writes parameter types separated by commas; a null builder is replaced, and the builder
        /// used is returned.
        /// </summary>
        public static StringBuilder AppendParameters(StringBuilder builder, IEnumerable<IParameter> parameters) {
            if (builder == null) {
                builder = new StringBuilder();
            }
            bool parameterWritten = false;
            // Write the parameters, separated by a comma
            // A separate concern is to FULLY QUALIFY the parameters,
            // which we do
            foreach (IParameter param in parameters) {
                if (parameterWritten) {
                    builder.Append(',');
                }
                builder.Append(param.ReturnType.DotNetName);
                // A ref parameter gets '@' after its type, an optional one '!', and an array one
                // "[]".
                if (param.IsRef) {
                    builder.Append('@');
                }
                if (param.IsOptional) {
                    builder.Append('!');
                }
                if (param.ReturnType.IsArrayReturnType) {
                    builder.Append("[]");
                }
                parameterWritten = true;
            }
            return builder;
        }

        /// <summary>
        /// Gets the reference type for the specified prefix character
        /// </summary>
        public static CodeReferenceType GetPrefix(char prefix) {
            // Returns the first type whose prefix is the given character, or Invalid if none is.
            string[] names = Enum.GetNames(typeof(CodeReferenceType));
            foreach (string name in names) {
                CodeReferenceType type = (CodeReferenceType)Enum.Parse(typeof(CodeReferenceType), name);
                if (GetPrefix(type)[0] == prefix) {
                    return type;
                }
            }
            return CodeReferenceType.Invalid;
        }
        
        /// <summary>
        /// Gets the prefix character for the specified type name
        /// </summary>
        public static string GetPrefix(CodeReferenceType type) {
            // Invalid maps to "!" and Project to "R", as Property has its "P"; the others use the
            // first letter of their name, which must stay unique for the char lookup above to give
            // them back.
            switch (type) {
                case CodeReferenceType.Invalid:
                    return "!";
                case CodeReferenceType.Project:
                    return "R";
            }
            return type.ToString().Substring(0, 1);
        }

        public override string ToString() {
            return this.ElementText;
        }

        public override int GetHashCode() {
            // Hash and equality both use the reference type and the element text together, which
            // keeps the counter dictionary consistent.
            return (this.referenceType.GetHashCode() ^ this.elementText.GetHashCode());
        }

        public override bool Equals(object obj) {
            CodeReference other = (obj as CodeReference);
            if (other == null) {
                return false;
            }
            return (this.referenceType == other.referenceType) 
                        && (this.elementText == other.elementText);
        }
    }
}
