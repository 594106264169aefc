using UnityEngine.Events;

/// <summary>
/// An inspector event that carries an int, such as Analytics_Handler's screen codes.
/// </summary>
[System.Serializable]
public class MyIntEvent : UnityEvent<int> {}
