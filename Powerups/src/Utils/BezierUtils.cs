using UnityEngine;
using System;

namespace Utils
{
    /// <summary>
    /// Finds the point on a cubic Bezier nearest to a given point. The distance problem becomes a
    /// fifth-degree polynomial in Bernstein form, and its roots in [0,1] are found by recursive
    /// subdivision.
    /// </summary>
    public class BezierUtils
    {

        private const int MAXDEPTH = 64;  /*  Maximum depth for recursion */
        /// <summary>
        /// Tolerance for ControlPolygonFlatEnough. It is compared with the width, along the t axis,
        /// of the band that bounds a control polygon.
        /// </summary>
        private static readonly float EPSILON = MathUtils.Ldexp(1.0f, -MAXDEPTH - 1); /*Flatness control value */
        private const int DEGREE = 3;  /*  Cubic Bezier curve    */
        /// <summary>
        /// Degree 5 comes from the product of the derivative (degree 2) and the curve minus P
        /// (degree 3).
        /// </summary>
        private const int W_DEGREE = 5; /*  Degree of eqn to find roots of */		

        //
        //  x  = cx3*t^3 + cx2*t^2 + cx1*t + cx0
        //  y  = cy3*t^3 + cy2*t^2 + cy1*t + cy0
        //

        // Find point on bezier nearest to P
        public static PointOnBezier NearestPointOnCurve(Vector2 P, Vector2[] V) {
            // V must hold at least 4 points, and only V[0..3] are read. The result is the closest
            // of both endpoints and every interior root, compared by squared distance.
            Vector2[] w;	/*  Ctl pts for 5th-degree eqn    */
            // Five slots, because a quintic has at most five roots.
            float[] t_candidate = new float[W_DEGREE];

            w = ConvertToBezierForm(P, V);

            int degree = W_DEGREE;
            int n_solutions = FindRoots(w, degree, t_candidate, 0);

            // Compare distance from P to endpoints and t candidates
            float t = 0;
            // Starts at t = 0 with the first endpoint, so an endpoint wins when no root is closer.
            // Because the comparison is strict, ties keep the earlier candidate.
            float dist = (P - V[0]).sqrMagnitude;
            for (int i = 0; i < n_solutions; i++) {
                Vector2 c = Bezier(V, t_candidate[i], DEGREE, null, null);
                float new_dist = (P - c).sqrMagnitude;
                if (new_dist < dist) {
                    dist = new_dist;
                    t = t_candidate[i];
                }
            }
            float distEnd = (P - V[3]).sqrMagnitude;
            if (distEnd < dist) {
                dist = distEnd;
                t = 1f;
            }

            return new PointOnBezier(Bezier(V, t, DEGREE, null, null), t);
        }

        // Given a 2D point, returns the bezier polynomial by the given V
        public static Vector2[] ConvertToBezierForm(Vector2 P, Vector2[] V) {

            // Define the Pascal's Triangle-like table
            float[,] c = new float[3, 4] { {1f, 0.6f, 0.3f, 0.1f},
	                                       {0.4f, 0.6f, 0.6f, 0.4f},
	                                       {0.1f, 0.3f, 0.6f, 1} };

            // Control points made relative to P, so the curve describes B(t) - P.
            Vector2[] c_v = new Vector2[4];
            for (int i = 0; i <= 3; i++) {
                c_v[i] = V[i] - P;
            }

            // Control points of the derivative B'(t), which is quadratic.
            Vector2[] d = new Vector2[3];
            for (int i = 0; i <= 2; i++) {
                d[i] = (V[i + 1] - V[i]) * 3f;
            }

            // c_d[i,j] is the product of derivative coefficient i and offset coefficient j.
            float[,] c_d = new float[3, 4];
            for (int i = 0; i <= 2; i++) {
                for (int j = 0; j <= 3; j++) {
                    c_d[i, j] = Vector2.Dot(d[i], c_v[j]);
                }
            }

            /*Determine the c's - these are just the dot products of the
	         *correct c_v's and d_v's as defined in the c and d */
            Vector2[] z = new Vector2[6];   /*Precomputed "z" for cubics	*/
            // The x coordinates i/5 make the polygon's x equal to t, so the x of each root is its
            // parameter. The y values are summed below.
            for (int i = 0; i <= W_DEGREE; i++) {
                z[i].y = 0f;
                z[i].x = (float)i / W_DEGREE;
            }

            // m and n control the range of j values over which we want to
            //  generate the c[i,j] terms.  The mathematically correct
            //  method is to use 0 and n-1 but if you notice, the coordinates
            //  that would be multiplied by the nonexistant control points
            //  should be zero.  The result is these terms will evaluate to
            //  zero so we dont need to calculate them
            int n = DEGREE;
            int m = DEGREE - 1;

            // k runs over the degree-5 indices 0..5. lb and ub keep i within 0..3 and j = k - i
            // within 0..2.
            for (int k = 0; k <= (n + m); k++) {
                int lb = Math.Max(0, k - m);
                int ub = Math.Min(k, n);
                for (int i = lb; i <= ub; i++) {
                    int j = k - i;
                    // c[j,i] = C(2,j)*C(3,i)/C(5,i+j), for example c[1,2] = 2*3/10 = 0.6. Each
                    // product adds to Bernstein term i+j.
                    z[i + j].y += c_d[j, i] * c[j, i];
                }
            }

            return z;
        }

        /// <summary>
        /// Writes the roots into t in ascending order and returns how many were found. A piece is
        /// split at 0.5 until its polygon crosses zero once and is flat enough, or the depth limit
        /// is reached.
        /// </summary>
        public static int FindRoots(Vector2[] w, int degree, float[] t, int depth) {
            Vector2[] Left = new Vector2[W_DEGREE + 1];	    /* New left and right  */
            Vector2[] Right = new Vector2[W_DEGREE + 1];	/* control polygons    */
         
            float[] t_left = new float[W_DEGREE + 1];	    /* Solutions from kids */
            float[] t_right = new float[W_DEGREE + 1];

            // The crossing count bounds the number of roots, so zero crossings proves there is
            // none. Two or more crossings fall through to subdivision.
            switch (CrossingCount(w, degree)) {
                case 0 : /*  No solutions here	*/
                    return 0;
                case 1: /*  Unique solution	*/
				
				    /*  Stop recursion when the tree is deep enough	*/
				    /*  if deep enough, return 1 solution at midpoint	*/
				    if (depth >= MAXDEPTH) {
                        // At the depth limit the piece is tiny, so the middle of its t range is
                        // used.
                        t[0] = (w[0].x + w[W_DEGREE].x) / 2f;
					    return 1;
				    }
                    if (ControlPolygonFlatEnough(w, degree)) {
                        t[0] = ComputeXIntercept(w, degree);
					    return 1;
				    }
				    break;
            }
            /*  Otherwise, solve recursively after
			    subdividing control polygon  */
            Bezier(w, 0.5f, degree, Left, Right);
            int left_count = FindRoots(Left, degree, t_left, depth + 1);
            int right_count = FindRoots(Right, degree, t_right, depth + 1);

            // Gather solutions togther
            for (int i = 0; i < left_count; i++) {
                // Left roots come first, which keeps t sorted.
                t[i] = t_left[i];
            }
            for (int i = 0; i < right_count; i++) {
                t[i + left_count] = t_right[i];
            }

            return left_count + right_count;
        }

        //  Count the number of times a Bezier control polygon 
        //  crosses the 0-axis. This number is >= the number of roots
        public static int CrossingCount(Vector2[] V, int degree) {
            int n_crossings = 0;	/*  Number of zero-crossings	*/
            int old_sign = MathUtils.Sgn(V[0].y);
            for (int i = 1; i <= degree; i++) {
                int sign = MathUtils.Sgn(V[i].y);
                if (sign != old_sign)
                    n_crossings++;
                old_sign = sign;
            }
            return  n_crossings;
        }

        //  Check if the control polygon of a Bezier curve is flat enough
        //  for recursive subdivision to bottom out.
        public static bool ControlPolygonFlatEnough(Vector2[] V, int degree) {
            int i;        /* Index variable */

            // Derive the implicit equation for line connecting first and last control points
            float a = V[0].y - V[degree].y;
            // Chord through the first and last points: a*x + b*y + c = 0.
            float b = V[degree].x - V[0].x;
            float c = V[0].x * V[degree].y - V[degree].x * V[0].y;

            // Both start at 0, so the band always contains the chord itself.
            float max_distance_above = 0.0f;
            float max_distance_below = 0.0f;
            for (i = 1; i < degree; i++) {
                float value = a * V[i].x + b * V[i].y + c;

                if (value > max_distance_above)
                    max_distance_above = value;
                else if (value < max_distance_below)
                    max_distance_below = value;
            }

            // Implicit equation for zero line
            float a1 = 0.0f;
            float b1 = 1.0f;
            float c1 = 0.0f;

            // Implicit equation for "above" line
            float a2 = a;
            float b2 = b;
            float c2 = c - max_distance_above;

            // det equals -a here, so each intercept is -c2/a, where the offset line meets y = 0.
            float det = a1 * b2 - a2 * b1;
            float dInv = 1.0f / det;

            float intercept_1 = (b1 * c2 - b2 * c1) * dInv;

            // Implicit equation for "below" line
            a2 = a;
            b2 = b;
            c2 = c - max_distance_below;

            det = a1 * b2 - a2 * b1;
            dInv = 1.0f / det;

            float intercept_2 = (b1 * c2 - b2 * c1) * dInv;

            // Compute intercepts of bounding box
            float left_intercept = Math.Min(intercept_1, intercept_2);
            float right_intercept = Math.Max(intercept_1, intercept_2);

            float error = right_intercept - left_intercept;

            return (error < EPSILON) ? true : false;
        }

        //  Returns the x intercept of the line between the first and last control points.
        public static float ComputeXIntercept(Vector2[] V, int degree) {
            // x where the chord crosses y = 0. For example, endpoints (0,-1) and (1,1) give det =
            // -2 and S = 0.5.
            float XLK = 1.0f;
            float YLK = 0.0f;

            float XNM = V[degree].x - V[0].x;
            float YNM = V[degree].y - V[0].y;
            float XMK = V[0].x;
            float YMK = V[0].y;
            float det = XNM * YLK - YNM * XLK;

            float detInv = 1.0f / det;

            float S = (XNM * YMK - YNM * XMK) * detInv;

            float XLine = 0.0f + XLK * S;

            return XLine;
        }

        //  Evaluates a Bezier curve at a particular parameter value
        //  Fill in control points for resulting sub-curves if "Left" and
        //  "Right" are non-null.
        public static Vector2 Bezier(Vector2[] V, float t, int degree, Vector2[] Left, Vector2[] Right) {
            // De Casteljau table, sized for degrees up to 5. Left takes the first column of each
            // row and Right takes the diagonal, giving the two halves split at t.
            Vector2[,] Vtemp = new Vector2[W_DEGREE + 1, W_DEGREE + 1];

            // Copy control points
            for (int j = 0; j <= degree; j++) {
                Vtemp[0, j] = V[j];
            }
	
            // Triangle computation
            for (int i = 1; i <= degree; i++) {	
                for (int j = 0; j <= degree - i; j++) {
                    Vtemp[i, j].x = (1.0f - t) * Vtemp[i - 1, j].x + t * Vtemp[i - 1, j + 1].x;
                    Vtemp[i, j].y = (1.0f - t) * Vtemp[i - 1, j].y + t * Vtemp[i - 1, j + 1].y;
                }
            }

            if (Left != null) {
                for (int j = 0; j <= degree; j++) {
                    Left[j] = Vtemp[j, 0];
                }
            }

            if (Right != null) {
                for (int j = 0; j <= degree; j++) {
                    Right[j] = Vtemp[degree - j, j];
                }
            }

            return (Vtemp[degree, 0]);
        }

        /// <summary>
        /// Cubic only: reads V[0..3].
        /// </summary>
        public static Vector2 Bezier(Vector2[] V, float t) {
            return Bezier(V, t, DEGREE, null, null);
        }

        /// <summary>
        /// Bernstein sum of any degree, with k = Length - 1. With 3 points and t = 0.5 the weights
        /// are 0.25, 0.5 and 0.25.
        /// </summary>
        public static Vector3 FindBezierPoint(float t, Vector3[] controlPoints) {
            if (t <= 0f) {
                return controlPoints[0];
            }
            if (t >= 1f) {
                return controlPoints[controlPoints.Length - 1];
            }

            Vector3 result = Vector3.zero;
            float n_1 = 1f - t;
            int k = controlPoints.Length - 1;
            for (int i = 0; i <= k; i++) {
                result += BinomialCoefficient(k, i) * Mathf.Pow(n_1, k - i) * Mathf.Pow(t, i) * controlPoints[i];
            }

            return result;
        }
        
        private static float BinomialCoefficient(int n, int k) {
            if (k < 0 || k > n) {
                return 0f;
            }
            // Uses the symmetry C(n,k) = C(n,n-k) to keep the products small. For example, C(5,3)
            // becomes 20/2 = 10.
            k = (k > n / 2 ? n - k : k);
            return (float)FallingPower(n, k) / Factorial(k);
        }

        /// <summary>
        /// Computes n down to 2, so Factorial(4) = 4*3*2 = 24. An int holds factorials only up to
        /// 12!.
        /// </summary>
        private static int Factorial(int n) {
            if (n == 0) {
                return 1;
            }
            int result = n;
            while (n-- > 2) {
                result *= n;
            }
            return result;
        }

        private static int FallingPower (int n, int p) {
            int result = 1;
            for (int i = 0; i < p; i++) {
                result *= n--;
            }
            return result;
        }
    }

    /// <summary>
    /// Struct for supplementing Bezier point compuatation in BezierUtils
    /// </summary>
    public struct PointOnBezier {
        /// <summary>
        /// Point on the curve and the parameter t that produced it.
        /// </summary>
        public Vector2 point;
        public float t;

        public PointOnBezier(Vector2 point, float t) {
            this.point = point;
            this.t = t;
        }
    }
}
