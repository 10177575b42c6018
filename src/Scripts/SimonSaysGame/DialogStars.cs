/*
 * Plays a staggered star reveal on a dialog: StarBurst queues one burst per star, 0.15 s apart,
 * and each burst pops its star to triple scale with particles and sounds.
 */
using UnityEngine;
using JacobGames.SuperInvoke;

public class DialogStars : MonoBehaviour
{
    [SerializeField]
    private Transform[] stars;

    public void HideStars()
    {
        foreach (Transform star in stars)
        {
            star.gameObject.SetActive(false);
            // Undoes the burst's scale-up so the next reveal starts from normal size.
            star.localScale = Vector3.one;
        }
    }
    public void StarBurst()
    {
        var seq = SuperInvoke.CreateSequence();

        for (int i = 0; i < stars.Length; i++)
        {
            // Copied so each queued lambda keeps its own index.
            var index = i;

            seq.AddMethod(() => BurstStar(index), 0.15f);
        }

        seq.Run();
    }

    void BurstStar(int index)
    {
        stars[index].gameObject.SetActive(true);

        Go.addTween(new GoTween(stars[index].transform,1f, new GoTweenConfig().scale(3f).setEaseType(GoEaseType.ExpoOut)));
        stars[index].GetComponentInChildren<ParticleSystem>().Play();

        SoundManager.instance.playSoundEffect("StarBurst",0.6f);
        SoundManager.instance.playSoundEffect("Spell");
    }
}
