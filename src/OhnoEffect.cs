/*
 * Shakes the ghosts at random intervals: each time the timer passes ShakeTime, every ghost from
 * index 2 on is tweened by a random offset and then back by the same amount. SetColor applies one
 * color to all ghosts.
 */
using UnityEngine;

public class OhnoEffect : MonoBehaviour
{
    public GhostDream[] Ghosts;
    public float ShakeTime;
    public float CurrentTime;

    private void Update()
    {
        CurrentTime += Time.deltaTime;
        if(ShakeTime < CurrentTime)
        {
            // The integer overloads of Random.Range exclude the maximum, so the next interval is
            // 2, 3 or 4 seconds and each offset axis ranges from -20 to 19.
            ShakeTime = Random.Range(2,5);
            CurrentTime = 0;
            // Ghosts 0 and 1 never shake, but SetColor still colors them.
            for(int i = 2; i < Ghosts.Length; i++)
            {                
                Vector3 amount = new Vector3(Random.Range(-20,20),Random.Range(-20,20),0);
                iTween.MoveAdd(Ghosts[i].gameObject,iTween.Hash("amount",amount
                                                                ,"time",0.5
                                                                ,"easetype",iTween.EaseType.easeOutQuint));
                // The return move starts after a 0.5 s delay, when the first move ends, and
                // applies the negated offset, e.g. (7,-12,0) and then (-7,12,0), so the ghost ends
                // where it started.
                iTween.MoveAdd(Ghosts[i].gameObject,iTween.Hash("delay",0.5,"amount",amount * -1f
                                                                ,"time",0.5
                                                                ,"easetype",iTween.EaseType.easeOutQuint));
            }
        }
    }

    public void SetColor(Color color)
    {
        for(int i = 0; i < Ghosts.Length; i++)
        {
            Ghosts[i]._Color = color;
        }
    }
}
