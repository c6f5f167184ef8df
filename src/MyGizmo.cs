using UnityEngine;

public class MyGizmo : MonoBehaviour 
{
	////////////////////////////////////
	// Public variables.
	// 유니티 에디터 인스펙터에서 편집 가능.
	////////////////////////////////////
	
	////////////////////////////////////
	// 자신의 Gizmo 설정 정보.
	////////////////////////////////////
	// Gizmo 색.
	public Color _color = Color.yellow;
	// Gizmo 크기.
	public float _radius = 0.1f;
	
	
	
	////////////////////////////////////
	// OnDrawGizmos
	// - Gizmo 그리기.
	// - 해당 게임오브젝트와 자식 Gizmo에 대해 동작.
	////////////////////////////////////
	void OnDrawGizmos()
	{
		// 색 설정.
		Gizmos.color = _color;
		
		// 설정된 크기로 Sphere Gizmo를 해당 위치에 그림.
		Gizmos.DrawSphere(transform.position, _radius);
	}
}
