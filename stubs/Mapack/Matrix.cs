// Stand-in for the outside Mapack matrix library, which no package registry serves: only the
// members that the Kalman filters and Secure MCL-MP call, with real arithmetic.
using System;
using System.Text;

namespace Mapack
{
    public class Matrix
    {
        private readonly double[,] data;

        public Matrix(int rows, int columns)
        {
            data = new double[rows, columns];
        }

        public int Rows { get { return data.GetLength(0); } }

        public int Columns { get { return data.GetLength(1); } }

        public double this[int row, int column]
        {
            get { return data[row, column]; }
            set { data[row, column] = value; }
        }

        public static Matrix Multiply(Matrix left, Matrix right)
        {
            if (left.Columns != right.Rows) throw new ArgumentException("Matrix dimensions do not match.");
            Matrix result = new Matrix(left.Rows, right.Columns);
            for (int i = 0; i < left.Rows; i++)
                for (int j = 0; j < right.Columns; j++)
                    for (int k = 0; k < left.Columns; k++)
                        result[i, j] += left[i, k] * right[k, j];
            return result;
        }

        public static Matrix Add(Matrix left, Matrix right)
        {
            return Combine(left, right, 1);
        }

        public static Matrix Subtract(Matrix left, Matrix right)
        {
            return Combine(left, right, -1);
        }

        private static Matrix Combine(Matrix left, Matrix right, int sign)
        {
            if (left.Rows != right.Rows || left.Columns != right.Columns) throw new ArgumentException("Matrix dimensions do not match.");
            Matrix result = new Matrix(left.Rows, left.Columns);
            for (int i = 0; i < left.Rows; i++)
                for (int j = 0; j < left.Columns; j++)
                    result[i, j] = left[i, j] + sign * right[i, j];
            return result;
        }

        public Matrix Transpose()
        {
            Matrix result = new Matrix(Columns, Rows);
            for (int i = 0; i < Rows; i++)
                for (int j = 0; j < Columns; j++)
                    result[j, i] = data[i, j];
            return result;
        }

        /// <summary>Gauss-Jordan elimination with partial pivoting; a singular matrix throws.</summary>
        public Matrix Inverse
        {
            get
            {
                if (Rows != Columns) throw new ArgumentException("Matrix must be square.");
                int n = Rows;
                Matrix a = Copy(), inverse = new Matrix(n, n);
                for (int i = 0; i < n; i++) inverse[i, i] = 1;
                for (int c = 0; c < n; c++)
                {
                    int p = Pivot(a, c);
                    if (a[p, c] == 0) throw new InvalidOperationException("Matrix is singular.");
                    a.SwapRows(p, c);
                    inverse.SwapRows(p, c);
                    double d = a[c, c];
                    for (int j = 0; j < n; j++) { a[c, j] /= d; inverse[c, j] /= d; }
                    for (int r = 0; r < n; r++)
                    {
                        if (r == c || a[r, c] == 0) continue;
                        double f = a[r, c];
                        for (int j = 0; j < n; j++) { a[r, j] -= f * a[c, j]; inverse[r, j] -= f * inverse[c, j]; }
                    }
                }
                return inverse;
            }
        }

        /// <summary>Product of the pivots of an LU elimination with partial pivoting.</summary>
        public double Determinant
        {
            get
            {
                if (Rows != Columns) throw new ArgumentException("Matrix must be square.");
                int n = Rows;
                Matrix a = Copy();
                double det = 1;
                for (int c = 0; c < n; c++)
                {
                    int p = Pivot(a, c);
                    if (a[p, c] == 0) return 0;
                    if (p != c) { a.SwapRows(p, c); det = -det; }
                    det *= a[c, c];
                    for (int r = c + 1; r < n; r++)
                    {
                        double f = a[r, c] / a[c, c];
                        for (int j = c; j < n; j++) a[r, j] -= f * a[c, j];
                    }
                }
                return det;
            }
        }

        /// <summary>One row per line, values separated by commas, as the Kalman files read them back.</summary>
        public override string ToString()
        {
            StringBuilder text = new StringBuilder();
            for (int i = 0; i < Rows; i++)
            {
                if (i > 0) text.AppendLine();
                for (int j = 0; j < Columns; j++)
                {
                    if (j > 0) text.Append(',');
                    text.Append(data[i, j].ToString("R"));
                }
            }
            return text.ToString();
        }

        private Matrix Copy()
        {
            Matrix result = new Matrix(Rows, Columns);
            Array.Copy(data, result.data, data.Length);
            return result;
        }

        private static int Pivot(Matrix a, int column)
        {
            int p = column;
            for (int r = column + 1; r < a.Rows; r++)
                if (Math.Abs(a[r, column]) > Math.Abs(a[p, column])) p = r;
            return p;
        }

        private void SwapRows(int a, int b)
        {
            for (int j = 0; j < Columns; j++)
            {
                double t = data[a, j];
                data[a, j] = data[b, j];
                data[b, j] = t;
            }
        }
    }
}
