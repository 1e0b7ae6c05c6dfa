using UnityEngine;

//-- wildlife and survivor steering --//

public partial class BadJellyScript {
	//a new random flying direction:
	void changedir() {
		// Each axis falls in -gThrustValue..gThrustValue, so the speed can reach √3 times it.
		pDir = new Vector3(Random.Range(-100f, 100f), Random.Range(-100f, 100f), Random.Range(-100f, 100f)) / 100f * gThrustValue;
	}
}

public partial class BadRamshipScript {
	//a new random direction on the ground:
	void changedir() {
		pDir = new Vector3(Random.Range(-100f, 100f), 0, Random.Range(-100f, 100f)) / 100f * gThrustValue;
	}
}

public partial class BadSlomperScript {
	//hop, toward the ship when it is near:
	void bounce(float nFrame) {
		Vector3 heading = goodyScript.gGoodObj.transform.position - transform.position;
		heading.y = 0;
		// Height is dropped first, and past gAlertValue the hop goes any way. A zero heading
		// normalizes to zero, giving a straight-up hop.
		if (heading.magnitude >= gAlertValue) {
			heading = new Vector3(Random.Range(-100f, 100f), 0, Random.Range(-100f, 100f));
		}
		heading.Normalize();
		pMom = heading * gThrustValue + new Vector3(0, gThrustValue, 0);
		gMyModel.localScale = new Vector3(pScale.x * 1.5f, pScale.y * 0.5f, pScale.z * 1.5f);	//squashed, fall() eases it back
		gMyAudio.Play();
	}
}

public partial class SurvivorScript {
	//run along nDir on the ground:
	void NewTarMom(Vector3 nDir) {
		nDir.y = 0;
		nDir.Normalize();
		pTarMom = nDir * gThrustValue;
	}
}
