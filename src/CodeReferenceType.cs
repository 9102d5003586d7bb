using System;
using ICSharpCode.SharpDevelop;
using ICSharpCode.SharpDevelop.Dom;
using ICSharpCode.SharpDevelop.Project;

namespace SharpDevelop.Community.Review
{
	/// <summary>
	/// Names are written with ToString and read with Enum.Parse, so renaming a member breaks saved
	/// files.
	/// </summary>
	public enum CodeReferenceType {
		Invalid,
		Type,
		Field,
		Method,
		Property,
		Event,
		Namespace,
		Project
	}
}
