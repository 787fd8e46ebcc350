using System;

/// <summary>
/// The game's start: builds the scene, runs its frames and reads the typed actions from standard input
/// until quit or the end of input. The first argument, when given, is the online score table's URL.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Plateau.Construit(args.Length > 0 ? args[0] : null);
        var hote = new Hote();
        hote.Demarre();
        string ligne;
        while ((ligne = Console.ReadLine()) != null)
            if (!hote.Execute(ligne))
                return;
        hote.Execute("quit");
    }
}
