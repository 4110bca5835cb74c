/*
 * Cycles a sprite sequence loaded from Resources at FilePath on this object's SpriteRenderer,
 * showing the next frame each time the accumulated frame time reaches Interval and wrapping after
 * the last frame.
 */
using UnityEngine;

public class AnimTester : MonoBehaviour
{
    Sprite[] Test;
    SpriteRenderer SR;
    public int CurFrame = 0;
    public float DT = 0f;
    public float Interval = 0.1f;
    public string FilePath;

    void Awake()
    {
        SR = GetComponent<SpriteRenderer>();
        Test = Resources.LoadAll<Sprite>(FilePath);
    }

    void Start()
    {
        
    }

    void Update()
    {
        DT += Time.deltaTime;
        while(DT >= Interval)
        {
            // Setting DT to zero instead of subtracting Interval drops leftover time, so a
            // positive Interval gives at most one frame per Update.
            DT = 0f;
            SR.sprite = Test[CurFrame];
            if (CurFrame >= (Test.Length-1))
            {
                CurFrame = 0;
            }
            else
            {
                CurFrame++;
            }
        }
    }
}
