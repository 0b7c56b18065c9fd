/// <summary>
/// Callback contract that receives a character object when that character dies.
/// </summary>
public interface CharacterListener {
    void characterDied(character characterEvent);
}
