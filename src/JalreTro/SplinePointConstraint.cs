/*
 * Declares an empty class SplinePointConstraint in the JalreTro namespace.
 */
namespace JalreTro
{
	public class SplinePointConstraint
	{
	}
}
