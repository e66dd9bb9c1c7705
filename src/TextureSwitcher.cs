/*
 * Cycles a material's main texture through the crowd array, one step every CelebrationSpeed
 * seconds, in a coroutine started in Start that loops forever.
 */
using UnityEngine;
using System.Collections;

public class TextureSwitcher : MonoBehaviour {

	public Texture2D[] crowd;

	public Material CrowdMat;

	public float CelebrationSpeed = 0.5f;

	int index;

	Coroutine TexChange;
	
	// Use this for initialization
	void Start () {

		TexChange = StartCoroutine(_SwitchTex(CelebrationSpeed));

	}

	IEnumerator _SwitchTex(float _S){


		while(true){

			yield return new WaitForSeconds(_S);

			if(index<crowd.Length){

				CrowdMat.mainTexture = crowd[index];

				index++;

			}else if(index>=crowd.Length-1){

				index=0;

				CrowdMat.mainTexture = crowd[index];

				
			}

		}
	}
}
