/*
 * Two positions, Beginning and End, that SetExtraInfoToAlwaysAdd accepts; numbering starts at 1.
 */
namespace BrariTra.Projects.CommonLibraries.ErrorHandlingUnicode
{
	public enum Where
	{
		Beginning=1, End=2
	}
}
