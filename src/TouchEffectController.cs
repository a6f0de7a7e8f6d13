/*
 * Shows a particle burst where the screen is touched, reusing a pool of five particle systems in
 * turn.
 */
using UnityEngine;
using System.Collections.Generic;

public class TouchEffectController : MonoBehaviour {
	[SerializeField] ParticleSystem TouchEffectObjectOriginal;
	List<ParticleSystem> _touchEffectObjectList;
	[SerializeField] Camera touchCamera;

	int _nowIndex = 0;
	const int MAX_EFFECT = 5;

	void Start() {
		this._touchEffectObjectList = new List<ParticleSystem>();
		// The pool is filled from the template, each clone is stopped and cleared, and the
		// template is then destroyed.
		for (int i = 0; i < MAX_EFFECT; i++) {
			ParticleSystem touchEffect = Instantiate(TouchEffectObjectOriginal);
			touchEffect.transform.parent = transform;
			touchEffect.transform.localPosition = new Vector3(0, 0, TouchEffectObjectOriginal.transform.localPosition.z);
			_touchEffectObjectList.Add(touchEffect);
			StopEffect(touchEffect);
		}
		Destroy(TouchEffectObjectOriginal.gameObject);
	}

	void Update() {
		if (Library.IsTouchDown()) {
			Vector3 pos = touchCamera.ScreenToWorldPoint(Library.GetTouchPoint());
			ParticleSystem touchEffect = _touchEffectObjectList[_nowIndex];
			// Keeps the pooled effect's own depth instead of the depth from the camera conversion.
			pos.z = touchEffect.transform.localPosition.z;
			touchEffect.transform.localPosition = pos;

			touchEffect.Play();

			// Round-robin: after index 4 it wraps to 0, so a sixth touch restarts the first
			// effect.
			_nowIndex++;
			if (_nowIndex >= MAX_EFFECT) {
				_nowIndex = 0;
			}
		}
	}

	void StopEffect(ParticleSystem effect) {
		effect.Stop();
		effect.Clear();
	}
}
