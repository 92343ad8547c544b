// Stand-in of the InControl input plug-in: the game only names its namespace, so it holds one marker type.
namespace InControl {
	public static class InControlNamespaceMarker {
	}
}
