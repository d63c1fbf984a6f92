/*
 * Floating score label: showScore writes "+score" into the TextMesh and destroys the object after
 * 3 seconds.
 */
using UnityEngine;

public class TextAnimation : MonoBehaviour {

    private float alphaValue;
    private bool startAnimation;
	// Use this for initialization
	void Start () {

        
    }

    public void showScore(int score)
    {      
      transform.gameObject.GetComponent<TextMesh>().text = "+"+score;
      startAnimation = true;
        alphaValue = 255f;
        Invoke("delAfterAnimation", 3f);

    }

	
	// Update is called once per frame
	void Update () {
        // It rises 100 units per second from its first frame, whether or not showScore has been
        // called.
        transform.Translate(Vector3.up * 100 * Time.deltaTime);
	}

    private void delAfterAnimation()
    {
        Destroy(transform.gameObject);
    }

}
