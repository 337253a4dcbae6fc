/*
 * Fades every image in imageArr to transparent over two seconds after a two-second wait, then
 * destroys the whole object when the last fade ends. An empty imageArr starts no fade, so nothing
 * is destroyed.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class BlackUI : MonoBehaviour
{
    [SerializeField]
    Image[] imageArr;

    [SerializeField]
    ParticleSystem particle;

    // Use this for initialization
    void Start()
    {
        Init();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void Init()
    {
        for (int i = 0; i < imageArr.Length; i++)
        {
            if (i == imageArr.Length-1)
            {
                // Only the last image carries the destroy callback; it has the same delay and
                // duration as the others, so they all finish together.
                imageArr[imageArr.Length-1].DOFade(0, 2).SetEase(Ease.InQuad).SetDelay(2).onComplete = delegate
                 {
                     Destroy(gameObject);
                 };
            }
            else
            {
                imageArr[i].DOFade(0, 2).SetDelay(2);
            }
        }
    }
}
