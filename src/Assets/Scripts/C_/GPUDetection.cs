/*
 * Component with empty Start and Update, so attaching it does nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class GPUDetection : MonoBehaviour
{
  public virtual void Start()
  {
  }
  
  public virtual void Update()
  {
  }
  
}
