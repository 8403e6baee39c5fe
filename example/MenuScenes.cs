public static partial class Scenes
{
    static void buildUpgrade() { common(); }
    static void buildFreeCoin() { common(); }
}
