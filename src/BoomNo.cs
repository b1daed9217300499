/*
 * Plays a sound on spawn only when the saved sound setting is 1, then destroys its own object 0.7
 * seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BoomNo : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        if (PlayerPrefs.GetInt("sound") == 1)
        {
            audioNo.Play();
        }
        else
        {
            audioNo.Stop();
        }
        StartCoroutine(destroyGameObject());
    }
    public AudioSource audioNo;
    IEnumerator destroyGameObject()
    {
        yield return new WaitForSeconds(.7f);
        Destroy(gameObject);
    }
}
