/// <summary>
/// Five ghost scare effects, from 2D scene slides and taps to a rotating 3D camera.
/// </summary>
public enum HorrorProductionTypes
{
	Ghost2DSceneSlide,
	GhostScreenTap,
	GhostShakeBag,
	Ghost2DLayerClose,
	Ghost3DCameraRotating,
}
