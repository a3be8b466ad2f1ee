/*
 * Resets a UI star 200–300 units up with a random sideways push. The star resets again once its
 * anchored y falls below -800.
 */
using UnityEngine;

public class StarParticle: MonoBehaviour {
	RectTransform rtransform;

	void Start () {
		rtransform = GetComponent<RectTransform>();
		ResetPosition();
	}

	void Update () {
		if(rtransform.anchoredPosition.y < -800) {
			ResetPosition();
		}
	}

	void ResetPosition() {
		float num = Random.Range(0f, 1f);
		// One random value sets both mass and size: num 0.2 gives mass 0.4 and size 10, so smaller
		// stars are heavier.
		GetComponent<Rigidbody2D>().mass = (1-num) * 0.5f;
		rtransform.anchoredPosition = new Vector2(0, Random.Range(200,300));
		GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-80,80),0));
		int size = (int)(num * 50);
		rtransform.sizeDelta = new Vector2(size, size);
	}
}
