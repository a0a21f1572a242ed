using System;
using UnityEngine;


/// <summary>
/// Shake bolide class
/// Class used to shake bolide on every race. 
/// </summary>
public class ShakeBolide : MonoBehaviour 
{
    #region Private properties
    // Bolide y random
    float ShakeY = 0.01f;

    // Random amplitude
    float ShakeAmplitude = 0.01f;

    // Falling shake
    float falling_shake = 1f;
    float falling_shakeAmount = 0.7f;
    float falling_decreaseFactor = 1f;
    #endregion
    // Update is called once per fram
    void Update()
    {
        // Stop shake if side triggers are active
        if (!GamePlayController.Instance._stopShaking)
        {
            // Check falling
            if (!GamePlayController.Instance._isFalling)
            {
                // Follows speed/300 until it reaches 2.5 (speed 750); after that it stays fixed.
                // At speed 150 it is 0.5.
                if (ShakeAmplitude < 2.5f)
                {
                    ShakeAmplitude = GamePlayController.Instance.Speed / 300;
                }

                ShakeY = UnityEngine.Random.Range(-0.007f, 0.007f);

                // Offset is at most 0.007 × ShakeAmplitude × amplitude, e.g. 0.007 × 0.5 × 1.4 ≈
                // 0.0049 units per frame.
                Vector2 offset = new Vector2(0, ShakeY * ShakeAmplitude * GamePlayController.Instance.amplitude);

                if (ShakeY > 0)
                {
                    ShakeY = -ShakeY;
                }
                else
                {
                    ShakeY *= (-1f);
                }

                //Moving direction according to bolide angle

                this.transform.Translate(offset, Space.Self);
            }
            else
            {
                float y = UnityEngine.Random.Range(-0.007f, 0.007f);
                // Falling shake ignores speed: up to 0.21 units sideways and 0.105 up or down per
                // frame, in the sled's local space.
                Vector2 offset = new Vector2(y * 30, y * 15);

                if (y > 0)
                {
                    y = -y;
                }
                else
                {
                    y *= (-1f);
                }
                //Moving direction according to bolide angle

                this.transform.Translate(offset, Space.Self);
            }

        }
    }
}
