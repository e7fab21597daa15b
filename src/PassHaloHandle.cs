/// <summary>
/// Registers a trigger halo with GameManager at start; the first is tinted green and made current
/// target, the second yellow, both at half alpha, and the rest are hidden.
/// </summary>
public class PassHaloHandle : UnityEngine.MonoBehaviour
{
	public int index = 1;
	public PassHaloHandle ()
	{
	}
	private void Start ()
	{
		GameManager.sharedInstance.passhalos [index - 1] = base.gameObject;
		UnityEngine.Material material = base.GetComponent<UnityEngine.Renderer> ().material;
		if (this.index == 1) {
			UnityEngine.Color white = UnityEngine.Color.green;
			white.a = 0.5f;
			material.SetColor ("_TintColor", white);
			GameManager.sharedInstance.currentTarget = base.gameObject;
		} else {
			if (this.index == 2) {
				UnityEngine.Color white2 = UnityEngine.Color.yellow;
				white2.a = 0.5f;
				material.SetColor ("_TintColor", white2);
			} else {
				base.gameObject.SetActive (false);
			}
		}
	}
	private void OnTriggerEnter (UnityEngine.Collider c)
	{
		// Only the halo whose index is one past currentPassHaloIndex reacts, e.g. index 3 when
		// that value is 2, and other collisions are ignored.
		if (this.index == GameManager.sharedInstance.currentPassHaloIndex + 1) {
			base.gameObject.SetActive (false);
			GameManager.sharedInstance.ShowNextPassHaloNew ();
		}
	}
}
