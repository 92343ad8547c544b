/*
 * Serializable pair of strings, API_KEY and SPOT_ID, with no behavior.
 */
using System;

[Serializable]
public class NendAdIds {
  public string API_KEY;
  public string SPOT_ID;
}
