/*
 * Scales this object to match the screen's aspect ratio, sized from the main camera's orthographic
 * size.
 */
using System;
using UnityEngine;
[Serializable]
public class BackdropScaler:MonoBehaviour {
  public virtual void Start() {
   var height=Camera.main.orthographicSize*0.2f;
 var width=height/Screen.height*Screen.width;
 transform.localScale=new Vector3(width,0.1f,height);
     }
  public virtual void Update() {
    }
 }
