/*
 * Prepares the assigned VideoPlayer while its RawImage is hidden, checking once a second. When it
 * is ready, the image shows the video texture and the video plays with audio track 0 disabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadVideo : MonoBehaviour
{

    public VideoPlayer Video;

    public RawImage image;


    void Start()
    {
        StartCoroutine(StartVideo(new WaitForSeconds(1f)));
    }

    void Update()
    {
    }

    IEnumerator StartVideo(WaitForSeconds Seconds)
    {
        Video.Prepare();

        image.gameObject.SetActive(false);

        while(!Video.isPrepared)
        {
            yield return Seconds;
        }
        image.gameObject.SetActive(true);

        image.texture = Video.texture;

        Video.EnableAudioTrack(0, false);

        Video.Play();
    }
}
