using UnityEngine;

// The second secret flies the first one's flight from its own values, mirrored.
public class SecretEffect_Two_Credits : SecretEffect_Credits {
}
