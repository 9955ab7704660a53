/*
 * Animates a pickup by spinning it each frame, bobbing it with a TweenPosition, or both, as effect
 * selects. Spinning runs in Update at rotateSpeed times deltaTime. Bobbing is started once in
 * Start by Float, which plays the tween up or down according to floatState and then flips that
 * state. As a result, each later call to Float plays the opposite direction between y offsets 0
 * and 0.3.
 */
using UnityEngine;

public class GameItemEffect : MonoBehaviour
{
    private enum Effect
    {
        Rotate,
        Float,
        RotateAndFloat
    }

    private Transform myTransform;

    [SerializeField]
    private Effect effect;

    [SerializeField]
    private Vector3 rotation = Vector3.up;

    [SerializeField]
    private float rotateSpeed = 1f;

    [SerializeField]
    private float maxFloatHeight = 1f;

    [SerializeField]
    private float minFloatHeight;

    [SerializeField]
    private float floatSpeed = 1f;

    private float nowFloatHeight;

    private int floatState;

    [SerializeField]
    private TweenPosition tweenPosition;

    private void Start()
    {
        myTransform = transform;
        nowFloatHeight = myTransform.localPosition.y;
        switch (effect)
        {
            case Effect.Rotate:
                break;
            case Effect.Float:
                Float();
                break;
            case Effect.RotateAndFloat:
                Float();
                break;
        }
    }

    private void Update()
    {
        switch (effect)
        {
            case Effect.Rotate:
                Rotate();
                break;
            case Effect.Float:
                break;
            case Effect.RotateAndFloat:
                Rotate();
                break;
        }
    }

    private void Rotate()
    {
        myTransform.Rotate(rotation * Time.deltaTime * rotateSpeed);
    }

    /// <summary>
    /// Each call plays the direction opposite to the previous one, so calling this whenever the
    /// tween finishes keeps the item bobbing.
    /// </summary>
    public void Float()
    {
        if (floatState == 0)
        {
            FloatUp();
        }
        else
        {
            FloatDown();
        }
    }

    private void FloatUp()
    {
        floatState = 1;

        // The x and z components are zero, so while the tween runs it also holds the object's x
        // and z at 0.
        tweenPosition.from = new Vector3(0, 0f, 0f);
        tweenPosition.to = new Vector3(0, 0.3f, 0f);
        tweenPosition.ResetToBeginning();
        tweenPosition.Play();
    }

    private void FloatDown()
    {
        floatState = 0;

        tweenPosition.from = new Vector3(0, 0.3f, 0f);
        tweenPosition.to = new Vector3(0, 0f, 0f);
        tweenPosition.ResetToBeginning();
        tweenPosition.Play();
    }
}
