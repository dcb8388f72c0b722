/*
 * Declares an enum DisplayCategory in JalreTro that has no members.
 */
namespace JalreTro
{
	public enum DisplayCategory
	{
	}
}
