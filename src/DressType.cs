/*
 * The kinds of thing on the dressing screen: the background and what the character wears. Each
 * DressUpContainer holds one kind.
 */
public enum DressType
{
    BACKGROUND,
    HAIR,
    DRESS,
    SHOES,
    NECKLACE,
    EARRINGS
}
