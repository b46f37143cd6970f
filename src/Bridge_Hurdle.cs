using System;
using UnityEngine;

[Serializable]
public class Bridge_Hurdle : MonoBehaviour
{
    private float x_Max;
    private float x_Min;
    public bool change_;

    public Bridge_Hurdle()
    {
    }

    public virtual void Start()
    {
        // The bridge sweeps 12 units either side of its start x. At 3 units/s, crossing the
        // 24-unit span takes 8 s.
        x_Max = gameObject.transform.position.x + 12;
        x_Min = gameObject.transform.position.x - 12;
    }

    public virtual void Update()
    {
        // While change_ is true the bridge moves toward x_Min, otherwise toward x_Max. The last
        // step can overshoot a limit by one frame's movement.
        if (change_)
        {
            if (gameObject.transform.position.x > x_Min)
            {
                Vector3 temp = gameObject.transform.position;
                temp.x -= Time.deltaTime * 3;
                gameObject.transform.position = temp;
            }
            else
                change_ = false;
        }
        else if (gameObject.transform.position.x < x_Max)
        {
            Vector3 temp = gameObject.transform.position;
            temp.x += Time.deltaTime * 3;
            gameObject.transform.position = temp;
        }
        else
            change_ = true;
    }

}
