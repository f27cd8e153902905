using System.Collections.Generic;

namespace BELMETO.Models
{
    /// <summary>
    /// A point of intersection of the vertical alignment (PVI): its chainage and level, and the
    /// length of the parabolic vertical curve centred on it (0 for none).
    /// </summary>
    public class VerticalElement
    {
        public double Chainage { get; set; }
        public double Level { get; set; }
        public double Length { get; set; }
    }

    /// <summary>
    /// The vertical alignment: straight grades between the PVIs of Elements, in increasing
    /// chainage, rounded by parabolic curves. Grades are rises per unit length (0.02 = 2%).
    /// </summary>
    public class Vertical
    {
        public List<VerticalElement> Elements { get; } = new List<VerticalElement>();

        public double GradeLevel(double chainage)
        {
            return GradeLevel(chainage, out double grade);
        }

        /// <summary>
        /// The design level and grade at the chainage. Before the first PVI and past the last the
        /// end grades go on; a single PVI gives its level on the flat. With no PVIs the level is
        /// -999, the library's "no level".
        /// </summary>
        public double GradeLevel(double chainage, out double grade)
        {
            grade = 0;
            if (Elements.Count == 0)
            {
                return -999;
            }
            if (Elements.Count == 1)
            {
                return Elements[0].Level;
            }
            // Vertical curves on the inner PVIs.
            for (int i = 1; i + 1 < Elements.Count; i++)
            {
                VerticalElement pvi = Elements[i];
                double x = chainage - (pvi.Chainage - pvi.Length / 2);
                if (pvi.Length > 0 && x >= 0 && x <= pvi.Length)
                {
                    double gradeIn = Grade(i - 1);
                    double gradeOut = Grade(i);
                    grade = gradeIn + (gradeOut - gradeIn) * x / pvi.Length;
                    return pvi.Level - gradeIn * pvi.Length / 2 + gradeIn * x + (gradeOut - gradeIn) * x * x / (2 * pvi.Length);
                }
            }
            // The grade that runs from the last PVI at or before the chainage (the first grade
            // before the start, the last past the end).
            int index = 0;
            while (index + 2 < Elements.Count && Elements[index + 1].Chainage <= chainage)
            {
                index++;
            }
            grade = Grade(index);
            return Elements[index].Level + grade * (chainage - Elements[index].Chainage);
        }

        private double Grade(int index)
        {
            VerticalElement from = Elements[index];
            VerticalElement to = Elements[index + 1];
            return (to.Level - from.Level) / (to.Chainage - from.Chainage);
        }
    }
}
