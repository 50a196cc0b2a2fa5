/*
 * Looks up the renderers of up to five optional part objects once in Start, then in every Update
 * writes the assigned textures onto the first material of those renderers, for BESUCHER characters
 * only. Update reads the renderers that Start cached, so it relies on Start having run first.
 */
using UnityEngine;

public class CharacterScript : MonoBehaviour {

	public enum CharacterType {BESUCHER, BEDIENUNG, THEKE, SECURITY, TECHNIKER, PUTZFRAU, KUENSTLER};
	public CharacterType character_type;

	public GameObject object_body;
	public GameObject object_head;
	public GameObject object_bart;
	public GameObject object_zopf;
	public GameObject object_hut;

	public Texture texture_body;
	public Texture texture_head;
	public Texture texture_bart;
	public Texture texture_zopf;

	private Renderer body_renderer;
	private Renderer head_renderer;
	private Renderer bart_renderer;
	private Renderer zopf_renderer;
	private Renderer hut_renderer;

	public int character_id = -1;

	// Use this for initialization
	void Start () {

		// Each renderer is fetched once here so that Update avoids calling GetComponent every
		// frame; a part left unassigned keeps its renderer field null.
		if (object_body != null) {
			body_renderer = object_body.GetComponent<Renderer>();
		}
		if (object_head != null) {
			head_renderer = object_head.GetComponent<Renderer>();
		}
		if (object_zopf != null) {
			zopf_renderer = object_zopf.GetComponent<Renderer>();
		}
		if (object_bart != null) {
			bart_renderer = object_bart.GetComponent<Renderer>();
		}
		if (object_hut != null) {
			hut_renderer = object_hut.GetComponent<Renderer>();
		}

	}
	
	// Update is called once per frame
	void Update () {

		// Every other character type returns here and keeps its materials as they are.
		if (character_type != CharacterType.BESUCHER)
			return;

		// This assignment repeats every frame, so a texture field changed at runtime shows on the
		// next frame; only material slot 0 is touched.
		if (object_body != null && texture_body != null) {
			body_renderer.transform.renderer.materials[0].mainTexture = texture_body;
		}
		if (object_head != null && texture_head != null) {
			head_renderer.transform.renderer.materials[0].mainTexture = texture_head;
		}
		if (object_bart != null && texture_bart != null) {
			bart_renderer.transform.renderer.materials[0].mainTexture = texture_bart;
		}
		if (object_zopf != null && texture_zopf != null) {
			zopf_renderer.transform.renderer.materials[0].mainTexture = texture_zopf;
		}
		if (object_hut != null && texture_body != null) {
			hut_renderer.transform.renderer.materials[0].mainTexture = texture_body;
		}
	}
}
