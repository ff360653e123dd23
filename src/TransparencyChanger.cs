using UnityEngine;

public class TransparencyChanger : MonoBehaviour {


	public Material mat;
	private float r,g,b,a;



	// Use this for initialization
	void Start () {
		mat = gameObject.GetComponent<SkinnedMeshRenderer>().material;
		
		r = mat.color.r;
		g = mat.color.g;
		b = mat.color.b;
		a = 0.0f;
	}

	// Update is called once per frame
	void Update () {
		// Alpha rises by 0.03 per frame, so a full fade in takes about 34 frames no matter the
		// frame rate.
		a+=0.03f;
		// Once alpha passes 1 the material is left fully opaque and no longer changed.
		if(a>1){
			return;
		}
		mat.color = new Color(r,g,b,a);
	}
}
