using UnityEngine;

//signla event
public class CEvent
{
    

}
