using UnityEngine;

public class PlistSimpleReader 
{ 

}
