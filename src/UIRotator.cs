using UnityEngine;

public class UIRotator : MonoBehaviour
{
    private RectTransform _RectTransform;

    [Range(0, 100)]
    public float speed;

    // Use this for initialization
    void Start()
    {
        _RectTransform = this.GetComponent<RectTransform>();
        // Randomly flips the spin direction on each start; the magnitude is kept.
        speed = Random.value > 0.5f?speed:-speed;
    }

    // Update is called once per frame
    void Update()
    {
        // Speed is in degrees per second around z.
        _RectTransform.Rotate(0, 0, Time.deltaTime*speed);
    }
}
