/*
 * Keeps the given camera and returns its GameObject's layer as the layer characters are moved to
 * for rendering.
 */
using UnityEngine;

/// <summary>
/// キャラクターを描画するカメラ。キャラはこのカメラのレイヤーに移される
/// </summary>
public class RenderCameraManager
{
	Camera _renderCamera;

	public RenderCameraManager(Camera renderCamera)
	{
		_renderCamera = renderCamera;
	}

	public int GetRenderLayer()
	{
		return _renderCamera.gameObject.layer;
	}
}
