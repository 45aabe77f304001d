using UnityEngine;

public class Player : MonoBehaviour
{
    public GameObject magnetEffect;
    public GameObject trailEffect;

    public void ActivateMagnetEffect(bool b)
    {
        magnetEffect.SetActive(b);
    }

    // Sent by GameManager to the object named "Player"
    public void SetFatAnimation(bool b)
    {
        GetComponent<Animator>().SetBool("Fat", b);
    }

    // Sent by GameManager to the object tagged "Player"
    public void SetTrailEffect(bool b)
    {
        trailEffect.SetActive(b);
    }
}
