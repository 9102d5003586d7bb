/*
 * Holds the XML namespace for annotation elements.
 */
namespace SharpDevelop.Community
{
	public static class Xmlns
	{
		public const string Review = "http://www.zennorel.com/schemas/2007/gl/interop/sharpdevelop+community/review/";
	}
}
