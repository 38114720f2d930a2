// Stand-in for the Lexic name generator (Lexic.NameGenerator and its name-source classes): a plain
// stand-in. namesSourceClass names a source class of namespace Lexic (e.g. "Lexic.KingNames");
// a name is built from that source's syllables with UnityEngine.Random (so a seeded run gives the
// same names).
using System;
using UnityEngine;

namespace Lexic
{
    public class NameGenerator : MonoBehaviour
    {
        /// <summary>Full name of the source class, e.g. "Lexic.FantasyMaleNames".</summary>
        public string namesSourceClass;

        NameSource source;
        string sourceClass;

        /// <summary>Sets up the source named by namesSourceClass and generates a first name.</summary>
        public string RandomNameGenerator()
        {
            source = null;
            return GetNextRandomName();
        }

        /// <summary>Generates another name from the source (null when namesSourceClass names none).</summary>
        public string GetNextRandomName()
        {
            if (source == null || sourceClass != namesSourceClass)
            {
                source = NameSource.Create(namesSourceClass);
                sourceClass = namesSourceClass;
            }
            if (source == null)
            {
                Debug.LogError("NameGenerator: no name source class \"" + namesSourceClass + "\"");
                return null;
            }
            return source.Generate();
        }
    }

    /// <summary>A name source: a name is a start, sometimes a middle, and an end syllable.</summary>
    internal abstract class NameSource
    {
        protected abstract string[] Starts { get; }
        protected abstract string[] Middles { get; }
        protected abstract string[] Ends { get; }
        /// <summary>Chance (0..1) of a middle syllable.</summary>
        protected virtual float MiddleChance => 0.35f;

        internal static NameSource Create(string className)
        {
            if (string.IsNullOrEmpty(className)) return null;
            Type type = typeof(NameSource).Assembly.GetType(className);
            if (type == null || type.IsAbstract || !typeof(NameSource).IsAssignableFrom(type)) return null;
            return (NameSource)Activator.CreateInstance(type, true);
        }

        protected static string Pick(string[] options) => options[UnityEngine.Random.Range(0, options.Length)];

        internal virtual string Generate()
        {
            string name = Pick(Starts);
            if (UnityEngine.Random.value < MiddleChance) name += Pick(Middles);
            return name + Pick(Ends);
        }
    }

    internal sealed class CelticMaleNames : NameSource
    {
        protected override string[] Starts => new[] { "Bran", "Cor", "Dun", "Fer", "Lug", "Mor", "Tal", "Cath", "Aed", "Ron" };
        protected override string[] Middles => new[] { "a", "e", "i", "o" };
        protected override string[] Ends => new[] { "dan", "gus", "lin", "nach", "an", "ric", "dal" };
    }

    internal sealed class DemonFemaleNames : NameSource
    {
        protected override string[] Starts => new[] { "Lil", "Naa", "Zar", "Vex", "Mal", "Syr", "Kaz", "Ish" };
        protected override string[] Middles => new[] { "i", "a", "y", "e" };
        protected override string[] Ends => new[] { "th", "ra", "ssa", "nix", "eth", "ka" };
    }

    internal sealed class DemonMaleNames : NameSource
    {
        protected override string[] Starts => new[] { "Baal", "Mor", "Az", "Xul", "Gor", "Bel", "Zar", "Kr" };
        protected override string[] Middles => new[] { "a", "o", "u" };
        protected override string[] Ends => new[] { "goth", "zul", "rak", "mon", "thar", "gash" };
    }

    internal sealed class FantasyFemaleNames : NameSource
    {
        protected override string[] Starts => new[] { "Ae", "El", "Lyr", "Syl", "Mir", "Ara", "Fae", "Iri" };
        protected override string[] Middles => new[] { "a", "i", "e", "ri", "la" };
        protected override string[] Ends => new[] { "wen", "lia", "nya", "ra", "ssa", "el" };
    }

    internal sealed class FantasyFemaleNames2 : NameSource
    {
        protected override string[] Starts => new[] { "Cal", "Ise", "Nim", "Rhi", "Tis", "Wyn", "Bel", "Ond" };
        protected override string[] Middles => new[] { "a", "o", "ie", "ri" };
        protected override string[] Ends => new[] { "anne", "elle", "ora", "ith", "ys", "ine" };
    }

    internal sealed class FantasyMaleNames : NameSource
    {
        protected override string[] Starts => new[] { "Ald", "Thor", "Ger", "Kael", "Ran", "Bor", "Ed", "Hal" };
        protected override string[] Middles => new[] { "a", "e", "o", "i" };
        protected override string[] Ends => new[] { "ric", "win", "dor", "mund", "as", "bert" };
    }

    internal sealed class FantasyMaleNames2 : NameSource
    {
        protected override string[] Starts => new[] { "Dra", "Fen", "Hal", "Jor", "Val", "Zed", "Ul", "Tor" };
        protected override string[] Middles => new[] { "e", "i", "o", "an" };
        protected override string[] Ends => new[] { "ven", "gar", "mir", "ius", "ot", "rin" };
    }

    /// <summary>Regnal names: a name and an ordinal, e.g. "Edmund III".</summary>
    internal sealed class KingNames : NameSource
    {
        static readonly string[] Ordinals = { "I", "II", "III", "IV", "V", "VI", "VII", "VIII" };

        protected override string[] Starts => new[] { "Ed", "Hen", "Wil", "Rich", "Char", "Leo", "Ot", "Al" };
        protected override string[] Middles => new[] { "e", "a", "i" };
        protected override string[] Ends => new[] { "mund", "ric", "helm", "ard", "les", "pold", "to", "fred" };

        internal override string Generate() => base.Generate() + " " + Pick(Ordinals);
    }
}
