/*
 * Applies the saved screen orientation at start. If none is stored, it saves Portrait as the
 * default without setting Screen.orientation. Otherwise any stored value other than Portrait is
 * applied as PortraitUpsideDown.
 */
using UnityEngine;

public class LoaderSetInitialOrientation : MonoBehaviour {
	void Start () {
		if (!Options.hasDefinedOrientation()) {
			// Seta uma orientação padrão.
			Options.setOrientation(ScreenOrientation.Portrait);
		} else {
			// Utiliza a orientação anteriormente salva.
			if (Options.getOrientation() == ScreenOrientation.Portrait) {
				Screen.orientation = ScreenOrientation.Portrait;
			} else {
				Screen.orientation = ScreenOrientation.PortraitUpsideDown;
			}
		}
	}
}
