using System;
using ICSharpCode.SharpDevelop;
using ICSharpCode.SharpDevelop.Dom;
using ICSharpCode.SharpDevelop.Project;

namespace SharpDevelop.Community.Review
{
	/// <summary>
	/// Enumerates the different types and their corresponding prefixes
	/// </summary>
	/// <remarks>
	/// Names are written with ToString and read with Enum.Parse, so renaming a member breaks saved
	/// files.
	/// </remarks>
	public enum CodeReferenceType {
		/// <summary>
		/// Invalid type prefix
		/// </summary>
		Invalid = 0,

		/// <summary>
		/// The first letter of each name is its one-character prefix, so a new name must not begin
		/// with a letter already in use; Project, whose "P" Property has, takes "R".
		/// </summary>
		Type = 1,

		Field = 2,

		Method = 3,

		Property = 4,

		Event = 5,

		Namespace = 6,

		Project = 7,
	}
}
