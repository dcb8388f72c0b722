/// <summary>
/// A static class whose single flag outlives scene loads because it is static.
/// </summary>
public static class CrossSceneInformation
{
	public static bool IsEEACountry;
}
