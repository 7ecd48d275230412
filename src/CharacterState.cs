using UnityEngine;

/// <summary>
/// An unset value reads as Idle, the member numbered 0.
/// </summary>
public enum CharacterState {  
    // The character is not moving.    
    Idle = 0,  
    // The character is walking.    
    Walking = 1,  
    // The character is trotting.    
    Trotting = 2,  
    // The character is running.    
    Running = 3,  
    // The character is jumping.    
    Jumping = 4, 
};
