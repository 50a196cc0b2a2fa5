// Stand-in for the Unity player: builds what the editor's scene would hold (placeholder until the scene is written).
public static class Scene
{
	public static void Build() { }
}
