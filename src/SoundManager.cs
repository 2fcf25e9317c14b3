/*
 * On Start, loads four named clips from Resources into static fields and plays them through one
 * shared AudioSource, so callers use the static play methods without holding a reference.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Because this is static, each instance's Start overwrites it, and the last one to run is
    /// used.
    /// </summary>
    public static AudioSource audioSrc;
    public static AudioClip walkClip, swordClip,edoorClip,laserClip;
    void Start()
    {
        audioSrc = GetComponent<AudioSource>();
        walkClip=Resources.Load<AudioClip>("walk");
        swordClip = Resources.Load<AudioClip>("tachi");
        edoorClip = Resources.Load<AudioClip>("edoor");
        laserClip = Resources.Load<AudioClip>("laser");
    }
    public static void walkPlay()
    {
        audioSrc.PlayOneShot(walkClip);
    }
    public static void swordPlay()
    {
        audioSrc.PlayOneShot(swordClip);
    }
    public static void edoorPlay()
    {
        audioSrc.PlayOneShot(edoorClip);
    }
    public static void laserPlay()
    {
        audioSrc.PlayOneShot(laserClip);
    }
}
