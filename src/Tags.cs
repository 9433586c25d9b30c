/// <summary>
/// Tags of the scene objects that scripts look up.
/// </summary>
public static class Tags {
	public const string GameManager = "GameManager";
}
