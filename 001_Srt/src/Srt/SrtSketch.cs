using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Srt
{
	/// <summary>
	/// Closed outline given by its corners, each with the radius that rounds it (0 for a sharp
	/// corner). A radius rounds a convex or a concave corner alike; it is cut down where the
	/// edges next to it are too short. Arcs become chords by the precision SrtDbBase.fStep.
	/// </summary>
	internal sealed class SrtOutline
	{
		private readonly List<double> m_X = new List<double>();
		private readonly List<double> m_Y = new List<double>();
		private readonly List<double> m_R = new List<double>();

		public SrtOutline Add(double x, double y, double r = 0.0)
		{
			int n = m_X.Count;
			// a corner at the place of the previous one adds nothing
			if (n > 0 && Math.Abs(m_X[n - 1] - x) < 1e-12 && Math.Abs(m_Y[n - 1] - y) < 1e-12)
				return this;
			m_X.Add(x);
			m_Y.Add(y);
			m_R.Add(r);
			return this;
		}

		// angle step (radians) of an arc of radius R; with no precision set, 1% of the radius
		public static double ArcStep(double R)
		{
			double fPrec = SrtDbBase.fStep > 0.0 ? SrtDbBase.fStep : R * 0.01;
			double fDeg = global::Module1.ComputeApproxAngStep(R, fPrec);
			if (!(fDeg >= 1.0))
				fDeg = 1.0;
			return fDeg * Math.PI / 180.0;
		}

		public static SrtPoint Pt(double x, double y)
		{
			SrtPoint P;
			P.X = x;
			P.Y = y;
			return P;
		}

		public static List<SrtPoint> Circle(double Xc, double Yc, double R)
		{
			List<SrtPoint> C = new List<SrtPoint>();
			int n = Math.Max(4, (int)Math.Ceiling(2.0 * Math.PI / ArcStep(R) - 1e-9));
			for (int i = 0; i < n; i++)
			{
				double a = 2.0 * Math.PI * i / n;
				C.Add(Pt(Xc + R * Math.Cos(a), Yc + R * Math.Sin(a)));
			}
			return C;
		}

		// rectangle w x h centred on the origin, corners rounded by r
		public static List<SrtPoint> Rect(double w, double h, double r)
		{
			return new SrtOutline().Add(-w / 2, -h / 2, r).Add(w / 2, -h / 2, r).Add(w / 2, h / 2, r)
				.Add(-w / 2, h / 2, r).Build();
		}

		public List<SrtPoint> Build()
		{
			List<SrtPoint> C = new List<SrtPoint>();
			int n = m_X.Count;
			if (n > 1 && Math.Abs(m_X[0] - m_X[n - 1]) < 1e-12 && Math.Abs(m_Y[0] - m_Y[n - 1]) < 1e-12)
				n--;
			for (int i = 0; i < n; i++)
			{
				int iPrev = (i + n - 1) % n, iNext = (i + 1) % n;
				double x = m_X[i], y = m_Y[i], r = m_R[i];
				double ux1 = m_X[iPrev] - x, uy1 = m_Y[iPrev] - y;
				double ux2 = m_X[iNext] - x, uy2 = m_Y[iNext] - y;
				double l1 = Math.Sqrt(ux1 * ux1 + uy1 * uy1), l2 = Math.Sqrt(ux2 * ux2 + uy2 * uy2);
				double fPhi = 0.0;
				if (r > 0.0 && l1 > 0.0 && l2 > 0.0)
				{
					ux1 /= l1; uy1 /= l1; ux2 /= l2; uy2 /= l2;
					fPhi = Math.Acos(Math.Max(-1.0, Math.Min(1.0, ux1 * ux2 + uy1 * uy2)));
				}
				if (fPhi < 1e-6 || fPhi > Math.PI - 1e-6)
				{
					C.Add(Pt(x, y));
					continue;
				}
				// tangent points at d from the corner, centre on the bisector
				double fTan = Math.Tan(fPhi / 2);
				double d = r / fTan;
				double dMax = Math.Min(l1 * (m_R[iPrev] > 0.0 ? 0.5 : 1.0), l2 * (m_R[iNext] > 0.0 ? 0.5 : 1.0));
				if (d > dMax)
				{
					d = dMax;
					r = d * fTan;
				}
				double bx = ux1 + ux2, by = uy1 + uy2, bl = Math.Sqrt(bx * bx + by * by);
				double h = r / Math.Sin(fPhi / 2);
				double ox = x + bx / bl * h, oy = y + by / bl * h;
				double a1 = Math.Atan2(y + uy1 * d - oy, x + ux1 * d - ox);
				double a2 = Math.Atan2(y + uy2 * d - oy, x + ux2 * d - ox);
				double s = a2 - a1;
				while (s > Math.PI)
					s -= 2 * Math.PI;
				while (s <= -Math.PI)
					s += 2 * Math.PI;
				int k = Math.Max(1, (int)Math.Ceiling(Math.Abs(s) / ArcStep(r) - 1e-9));
				for (int j = 0; j <= k; j++)
				{
					double a = a1 + s * j / k;
					C.Add(Pt(ox + r * Math.Cos(a), oy + r * Math.Sin(a)));
				}
			}
			return C;
		}
	}

	/// <summary>
	/// Section properties of a sketch: the first contour is the outline, the others are holes
	/// (either orientation). Moments are about the centroidal axes parallel to x and y; the
	/// plastic moduli are taken about the equal-area axes.
	/// </summary>
	internal sealed class SrtSectionProps
	{
		public double A, Xc, Yc, Ix, Iy, Ixy, Xmin, Xmax, Ymin, Ymax, Zx, Zy, Per;
		private readonly List<List<SrtPoint>> m_C;
		private readonly double[] m_Sign;

		public SrtSectionProps(List<List<SrtPoint>> C)
		{
			m_C = C;
			m_Sign = new double[C.Count];
			Xmin = Ymin = double.MaxValue;
			Xmax = Ymax = double.MinValue;
			double Mx = 0, My = 0, Ixx = 0, Iyy = 0, Ixy0 = 0;
			for (int k = 0; k < C.Count; k++)
			{
				List<SrtPoint> P = C[k];
				double a = 0, mx = 0, my = 0, ixx = 0, iyy = 0, ixy = 0, l = 0;
				for (int i = 0, n = P.Count; i < n; i++)
				{
					SrtPoint P0 = P[i], P1 = P[(i + 1) % n];
					double c = P0.X * P1.Y - P1.X * P0.Y;
					a += c / 2;
					mx += (P0.X + P1.X) * c / 6;
					my += (P0.Y + P1.Y) * c / 6;
					iyy += (P0.X * P0.X + P0.X * P1.X + P1.X * P1.X) * c / 12;
					ixx += (P0.Y * P0.Y + P0.Y * P1.Y + P1.Y * P1.Y) * c / 12;
					ixy += (P0.X * P1.Y + 2 * P0.X * P0.Y + 2 * P1.X * P1.Y + P1.X * P0.Y) * c / 24;
					l += Math.Sqrt((P1.X - P0.X) * (P1.X - P0.X) + (P1.Y - P0.Y) * (P1.Y - P0.Y));
					Xmin = Math.Min(Xmin, P0.X);
					Xmax = Math.Max(Xmax, P0.X);
					Ymin = Math.Min(Ymin, P0.Y);
					Ymax = Math.Max(Ymax, P0.Y);
				}
				double sg = (k == 0 ? 1.0 : -1.0) * (a < 0 ? -1.0 : 1.0);
				m_Sign[k] = sg;
				A += sg * a;
				Mx += sg * mx;
				My += sg * my;
				Ixx += sg * ixx;
				Iyy += sg * iyy;
				Ixy0 += sg * ixy;
				if (k == 0)
					Per = l;
			}
			if (!(A > 0))
				return;
			Xc = Mx / A;
			Yc = My / A;
			Ix = Ixx - A * Yc * Yc;
			Iy = Iyy - A * Xc * Xc;
			Ixy = Ixy0 - A * Xc * Yc;
			Zx = Plastic(true);
			Zy = Plastic(false);
		}

		// smallest elastic moduli (to the farthest fibre)
		public double Sx { get { return Ix / Math.Max(Ymax - Yc, Yc - Ymin); } }
		public double Sy { get { return Iy / Math.Max(Xmax - Xc, Xc - Xmin); } }
		// elastic moduli about x to the top and to the bottom fibre
		public double SxTop { get { return Ix / (Ymax - Yc); } }
		public double SxBottom { get { return Ix / (Yc - Ymin); } }
		// angle (radians, from x) of the major principal axis u
		public double Alpha { get { return 0.5 * Math.Atan2(-2.0 * Ixy, Ix - Iy); } }
		public double Imin
		{
			get { return (Ix + Iy) / 2 - Math.Sqrt((Ix - Iy) * (Ix - Iy) / 4 + Ixy * Ixy); }
		}

		// plastic modulus about the equal-area axis parallel to x (bAboutX) or to y
		private double Plastic(bool bAboutX)
		{
			double lo = bAboutX ? Ymin : Xmin, hi = bAboutX ? Ymax : Xmax, c = lo, a, m;
			for (int i = 0; i < 100 && hi - lo > 0; i++)
			{
				c = (lo + hi) / 2;
				Below(bAboutX, c, out a, out m);
				if (a < A / 2)
					lo = c;
				else
					hi = c;
			}
			Below(bAboutX, c, out a, out m);
			double mTot = (bAboutX ? Yc : Xc) * A;
			return (mTot - m - c * (A - a)) + (c * a - m);
		}

		// area and first moment (of y if bY, else of x) of the part with that coordinate <= c
		private void Below(bool bY, double c, out double fA, out double fM)
		{
			fA = 0;
			fM = 0;
			List<double> U = new List<double>(), V = new List<double>();
			for (int k = 0; k < m_C.Count; k++)
			{
				List<SrtPoint> P = m_C[k];
				U.Clear();
				V.Clear();
				// half-plane clip; u is the clipped coordinate, v the other
				for (int i = 0, n = P.Count; i < n; i++)
				{
					SrtPoint P0 = P[i], P1 = P[(i + 1) % n];
					double u0 = bY ? P0.Y : P0.X, v0 = bY ? P0.X : P0.Y;
					double u1 = bY ? P1.Y : P1.X, v1 = bY ? P1.X : P1.Y;
					if (u0 <= c)
					{
						U.Add(u0);
						V.Add(v0);
					}
					if ((u0 <= c) != (u1 <= c))
					{
						U.Add(c);
						V.Add(v0 + (v1 - v0) * (c - u0) / (u1 - u0));
					}
				}
				double a = 0, m = 0;
				for (int i = 0, n = U.Count; i < n; i++)
				{
					int j = (i + 1) % n;
					// in (v, u) coordinates; the sign of the area follows the swap and is fixed below
					double cr = V[i] * U[j] - V[j] * U[i];
					a += cr / 2;
					m += (U[i] + U[j]) * cr / 6;
				}
				double sg = m_Sign[k] * (bY ? 1.0 : -1.0);
				fA += sg * a;
				fM += sg * m;
			}
		}
	}

	/// <summary>
	/// Thin-walled model of an open section: plates along the mid-lines, joined at nodes into a
	/// tree. Gives the usual thin-walled values: J = sum of L t^3 / 3, the shear centre and Cw from
	/// the sectorial coordinate, and shear areas as plate areas projected on an axis.
	/// </summary>
	internal sealed class SrtThinWall
	{
		private readonly List<double> m_X = new List<double>(), m_Y = new List<double>();
		private readonly List<int> m_I = new List<int>(), m_J = new List<int>();
		private readonly List<double> m_T = new List<double>();

		public int Node(double x, double y)
		{
			for (int i = 0; i < m_X.Count; i++)
				if (Math.Abs(m_X[i] - x) < 1e-12 && Math.Abs(m_Y[i] - y) < 1e-12)
					return i;
			m_X.Add(x);
			m_Y.Add(y);
			return m_X.Count - 1;
		}

		public SrtThinWall Plate(double x0, double y0, double x1, double y1, double t)
		{
			int i = Node(x0, y0), j = Node(x1, y1);
			if (i != j)
			{
				m_I.Add(i);
				m_J.Add(j);
				m_T.Add(t);
			}
			return this;
		}

		// plates of thickness t joining the points x0, y0, x1, y1, ... one after the other
		public SrtThinWall Chain(double t, params double[] XY)
		{
			for (int i = 0; i + 3 < XY.Length; i += 2)
				Plate(XY[i], XY[i + 1], XY[i + 2], XY[i + 3], t);
			return this;
		}

		private double Len(int k)
		{
			double dx = m_X[m_J[k]] - m_X[m_I[k]], dy = m_Y[m_J[k]] - m_Y[m_I[k]];
			return Math.Sqrt(dx * dx + dy * dy);
		}

		public double J
		{
			get
			{
				double J = 0;
				for (int k = 0; k < m_T.Count; k++)
					J += Len(k) * m_T[k] * m_T[k] * m_T[k] / 3;
				return J;
			}
		}

		// plate areas projected on the axis at angle fAng (Au) and on the one normal to it (Av)
		public void ShearAreas(double fAng, out double Au, out double Av)
		{
			Au = Av = 0;
			for (int k = 0; k < m_T.Count; k++)
			{
				double L = Len(k);
				if (L <= 0)
					continue;
				double c = ((m_X[m_J[k]] - m_X[m_I[k]]) * Math.Cos(fAng) + (m_Y[m_J[k]] - m_Y[m_I[k]]) * Math.Sin(fAng)) / L;
				Au += L * m_T[k] * c * c;
				Av += L * m_T[k] * (1 - c * c);
			}
		}

		// shear centre (Xs, Ys) and warping constant Cw
		public void Solve(out double Xs, out double Ys, out double Cw)
		{
			int n = m_X.Count, m = m_T.Count;
			double A = 0, Mx = 0, My = 0;
			for (int k = 0; k < m; k++)
			{
				double dA = Len(k) * m_T[k];
				A += dA;
				Mx += dA * (m_X[m_I[k]] + m_X[m_J[k]]) / 2;
				My += dA * (m_Y[m_I[k]] + m_Y[m_J[k]]) / 2;
			}
			Xs = Ys = Cw = 0;
			if (!(A > 0))
				return;
			double xc = Mx / A, yc = My / A;
			double[] x = new double[n], y = new double[n], w = new double[n];
			for (int i = 0; i < n; i++)
			{
				x[i] = m_X[i] - xc;
				y[i] = m_Y[i] - yc;
			}
			// sectorial coordinate with the pole at the centroid, walking the tree from node 0
			bool[] bDone = new bool[n];
			bDone[0] = true;
			for (bool bMore = true; bMore; )
			{
				bMore = false;
				for (int k = 0; k < m; k++)
				{
					int i = m_I[k], j = m_J[k];
					if (bDone[i] == bDone[j])
						continue;
					if (bDone[j])
					{
						int t = i;
						i = j;
						j = t;
					}
					w[j] = w[i] + x[i] * y[j] - x[j] * y[i];
					bDone[j] = true;
					bMore = true;
				}
			}
			double Ix = 0, Iy = 0, Ixy = 0, Iwx = 0, Iwy = 0;
			for (int k = 0; k < m; k++)
			{
				int i = m_I[k], j = m_J[k];
				double dA = Len(k) * m_T[k];
				Ix += dA * Prod(y[i], y[j], y[i], y[j]);
				Iy += dA * Prod(x[i], x[j], x[i], x[j]);
				Ixy += dA * Prod(x[i], x[j], y[i], y[j]);
				Iwx += dA * Prod(w[i], w[j], y[i], y[j]);
				Iwy += dA * Prod(w[i], w[j], x[i], x[j]);
			}
			double D = Ix * Iy - Ixy * Ixy;
			if (!(D > 0))
				return;
			double sx = (Iy * Iwx - Ixy * Iwy) / D, sy = (Ixy * Iwx - Ix * Iwy) / D;
			Xs = xc + sx;
			Ys = yc + sy;
			// sectorial coordinate about the shear centre, made of zero mean
			double Iw = 0;
			for (int i = 0; i < n; i++)
				w[i] += -sx * (y[i] - y[0]) + sy * (x[i] - x[0]);
			for (int k = 0; k < m; k++)
				Iw += Len(k) * m_T[k] * (w[m_I[k]] + w[m_J[k]]) / 2;
			for (int k = 0; k < m; k++)
			{
				double w0 = w[m_I[k]] - Iw / A, w1 = w[m_J[k]] - Iw / A;
				Cw += Len(k) * m_T[k] * Prod(w0, w1, w0, w1);
			}
			// what is left of a zero Cw by rounding (plates through one point) is dropped
			if (Cw < 1e-12 * (Ix + Iy) * (Ix + Iy) / A)
				Cw = 0;
		}

		// mean of f * g along a plate where both vary linearly (f0 to f1, g0 to g1)
		private static double Prod(double f0, double f1, double g0, double g1)
		{
			return (2 * f0 * g0 + f0 * g1 + f1 * g0 + 2 * f1 * g1) / 6;
		}
	}

	/// <summary>
	/// Draws the sketch of a profile into a rectangle of a picture panel, at the scale of the
	/// document's sketch extent (GetSketchMaxRect), holes left open.
	/// </summary>
	internal static class SrtSketchPainter
	{
		public static unsafe void Draw(Graphics G, Rectangle Rc, SrtDbBase Doc, object Prof)
		{
			List<List<SrtPoint>> S = Prof != null ? Doc.GetSketch(Prof) : null;
			if (S == null || S.Count == 0 || Rc.Width < 4 || Rc.Height < 4)
				return;
			double xn, yn, xp, yp;
			Doc.GetSketchMaxRect(&xn, &yn, &xp, &yp);
			double k = 0.9 * Math.Min(Rc.Width / Math.Max(xp - xn, 1e-12), Rc.Height / Math.Max(yp - yn, 1e-12));
			double cx = Rc.Left + Rc.Width / 2.0, cy = Rc.Top + Rc.Height / 2.0;
			double mx = (xn + xp) / 2, my = (yn + yp) / 2;
			using (GraphicsPath Path = new GraphicsPath(FillMode.Alternate))
			{
				foreach (List<SrtPoint> C in S)
				{
					if (C.Count < 3)
						continue;
					PointF[] Pts = new PointF[C.Count];
					for (int i = 0; i < C.Count; i++)
						Pts[i] = new PointF((float)(cx + (C[i].X - mx) * k), (float)(cy - (C[i].Y - my) * k));
					Path.AddPolygon(Pts);
				}
				SmoothingMode eOld = G.SmoothingMode;
				G.SmoothingMode = SmoothingMode.AntiAlias;
				G.FillPath(Brushes.LightSteelBlue, Path);
				G.DrawPath(Pens.Black, Path);
				G.SmoothingMode = eOld;
			}
		}
	}

	internal abstract partial class SrtDbStdBase
	{
		// set once a sketch has replaced the default extent
		private bool m_bSketchDrawn;
		private const double Gravity = 9.80665;

		// the contours of the profile, the extent of the sketch centred on the origin; the
		// document's sketch extent grows to hold every sketch drawn
		public override List<List<SrtPoint>> GetSketch(object Prof)
		{
			List<List<SrtPoint>> S = BuildSketch(Prof);
			if (S == null)
				return new List<List<SrtPoint>>();
			double x0 = double.MaxValue, y0 = double.MaxValue, x1 = double.MinValue, y1 = double.MinValue;
			foreach (List<SrtPoint> C in S)
				foreach (SrtPoint P in C)
				{
					x0 = Math.Min(x0, P.X);
					x1 = Math.Max(x1, P.X);
					y0 = Math.Min(y0, P.Y);
					y1 = Math.Max(y1, P.Y);
				}
			double dx = (x0 + x1) / 2, dy = (y0 + y1) / 2;
			foreach (List<SrtPoint> C in S)
				for (int i = 0; i < C.Count; i++)
					C[i] = SrtOutline.Pt(C[i].X - dx, C[i].Y - dy);
			x0 -= dx; x1 -= dx; y0 -= dy; y1 -= dy;
			if (!m_bSketchDrawn)
			{
				fSketchXneg = x0; fSketchXpos = x1; fSketchYneg = y0; fSketchYpos = y1;
				m_bSketchDrawn = true;
			}
			else
			{
				fSketchXneg = Math.Min(fSketchXneg, x0);
				fSketchXpos = Math.Max(fSketchXpos, x1);
				fSketchYneg = Math.Min(fSketchYneg, y0);
				fSketchYpos = Math.Max(fSketchYpos, y1);
			}
			GC.KeepAlive(this);
			return S;
		}

		// sketch in the profile's own axes (see the kinds below), or null when its dimensions
		// are not valid
		private static List<List<SrtPoint>> BuildSketch(object Prof)
		{
			List<Error> Errs = new List<Error>();
			ValidateDims(Prof, Errs);
			if (Errs.Count > 0)
				return null;
			List<SrtPoint> C = null, Hole = null;
			switch (Prof)
			{
				// angles: heel at the origin, the flange along x, the other leg along y
				case SrtProfileLeq p:
					C = Angle(p.Bf, p.Bf, p.Tf, p.Tf, p.R, p.Rbf);
					break;
				case SrtProfileLun p:
					C = Angle(p.FlangeWidth, p.Depth, p.WebThickness, p.FlangeThickness, p.RootRadius, p.FlangeRootRadius);
					break;
				// I centred, channel with the back of its web on x = 0
				case SrtProfileI p:
				{
					double y1 = p.H / 2 - p.Tf, b = p.Bf / 2, h = p.H / 2, t = p.Tw / 2;
					C = new SrtOutline().Add(-b, -h).Add(b, -h).Add(b, -y1, p.Rbf).Add(t, -y1, p.R).Add(t, y1, p.R)
						.Add(b, y1, p.Rbf).Add(b, h).Add(-b, h).Add(-b, y1, p.Rbf).Add(-t, y1, p.R).Add(-t, -y1, p.R)
						.Add(-b, -y1, p.Rbf).Build();
					break;
				}
				case SrtProfileChannel p:
				{
					double y1 = p.H / 2 - p.Tf, h = p.H / 2;
					C = new SrtOutline().Add(0, -h).Add(p.Bf, -h).Add(p.Bf, -y1, p.Rbf).Add(p.Tw, -y1, p.R)
						.Add(p.Tw, y1, p.R).Add(p.Bf, y1, p.Rbf).Add(p.Bf, h).Add(0, h).Build();
					break;
				}
				// a plate of the sheet's thickness standing on its height
				case SrtProfileSheet p:
					C = SrtOutline.Rect(p.WebThickness, p.Height, 0);
					break;
				// tee: tip of the web at y = 0, flange on top
				case SrtProfileT p:
				{
					double b = p.FlangeWidth / 2, t = p.WebThickness / 2, h = p.Height, y1 = h - p.FlangeThickness;
					C = new SrtOutline().Add(-t, 0, p.WebFilletRadius).Add(t, 0, p.WebFilletRadius)
						.Add(t, y1, p.FilletRadius).Add(b, y1, p.FlangeFilletRadius).Add(b, h).Add(-b, h)
						.Add(-b, y1, p.FlangeFilletRadius).Add(-t, y1, p.FilletRadius).Build();
					break;
				}
				case SrtProfilePipe p:
					C = SrtOutline.Circle(0, 0, p.H / 2);
					Hole = SrtOutline.Circle(0, 0, p.H / 2 - p.Tw);
					break;
				// tubes: R is the outer corner radius
				case SrtProfileTubeSq p:
					C = SrtOutline.Rect(p.H, p.H, p.R);
					Hole = SrtOutline.Rect(p.H - 2 * p.T, p.H - 2 * p.T, Math.Max(p.R - p.T, 0));
					break;
				case SrtProfileTubeRc p:
					C = SrtOutline.Rect(p.Bf, p.H, p.R);
					Hole = SrtOutline.Rect(p.Bf - 2 * p.Tw, p.H - 2 * p.Tf, Math.Max(p.R - Math.Max(p.Tw, p.Tf), 0));
					break;
				case SrtProfileClike p:
					C = Clike(p.H, p.Bf, p.T, p.R, p.WebDepth);
					break;
				case SrtProfileRound p:
					C = SrtOutline.Circle(0, 0, p.H / 2);
					break;
				case SrtProfileSquare p:
					C = SrtOutline.Rect(p.H, p.H, 0);
					break;
				case SrtProfileRope p:
					C = SrtOutline.Circle(0, 0, p.H / 2);
					break;
				case SrtProfileZ p:
					C = Zed(p.H, p.Bf, p.Bfn, p.Tw, p.Lt, p.Lb, p.R);
					break;
				case SrtProfileP p:
					C = Hat(p.H, p.B, p.Depth, p.T, p.R);
					break;
				default:
					return null;
			}
			List<List<SrtPoint>> S = new List<List<SrtPoint>>();
			S.Add(C);
			if (Hole != null)
				S.Add(Hole);
			return S;
		}

		// angle: flange b x tf along x, leg d x tw along y; root radius r, toe radius r1
		private static List<SrtPoint> Angle(double b, double d, double tw, double tf, double r, double r1)
		{
			return new SrtOutline().Add(0, 0).Add(b, 0).Add(b, tf, r1).Add(tw, tf, r).Add(tw, d, r1).Add(0, d).Build();
		}

		// cold-formed lipped channel (lips of overall length a, none if a <= t): back of the web
		// on x = 0, centred on y; r is the inner bend radius
		private static List<SrtPoint> Clike(double h, double b, double t, double r, double a)
		{
			double ro = r + t, y = h / 2;
			SrtOutline O = new SrtOutline().Add(0, -y, ro);
			if (a > t)
				O.Add(b, -y, ro).Add(b, -y + a).Add(b - t, -y + a).Add(b - t, -y + t, r);
			else
				O.Add(b, -y).Add(b, -y + t);
			O.Add(t, -y + t, r).Add(t, y - t, r);
			if (a > t)
				O.Add(b - t, y - t, r).Add(b - t, y - a).Add(b, y - a).Add(b, y, ro);
			else
				O.Add(b, y - t).Add(b, y);
			return O.Add(0, y, ro).Build();
		}

		// cold-formed Z: web on 0 <= x <= t, top flange bf to the right, bottom flange bfn to the
		// left (both over the web), lips lt and lb (none if not longer than t); r inner radius
		private static List<SrtPoint> Zed(double h, double bf, double bfn, double t, double lt, double lb, double r)
		{
			double ro = r + t, xl = t - bfn;
			SrtOutline O = new SrtOutline().Add(t, 0, ro).Add(t, h - t, r);
			if (lt > t)
				O.Add(bf - t, h - t, r).Add(bf - t, h - lt).Add(bf, h - lt).Add(bf, h, ro);
			else
				O.Add(bf, h - t).Add(bf, h);
			O.Add(0, h, ro).Add(0, t, r);
			if (lb > t)
				O.Add(xl + t, t, r).Add(xl + t, lb).Add(xl, lb).Add(xl, 0, ro);
			else
				O.Add(xl, t).Add(xl, 0);
			return O.Build();
		}

		// hat: top flange b (outer) at y = h, webs down to y = 0, brims of width a outwards at the
		// feet (a plain U upside down if a = 0); centred on x, r inner radius
		private static List<SrtPoint> Hat(double h, double b, double a, double t, double r)
		{
			double ro = r + t, x = b / 2;
			SrtOutline O = new SrtOutline();
			if (a > 0)
				O.Add(x + a, 0).Add(x + a, t).Add(x, t, r);
			else
				O.Add(x, 0);
			O.Add(x, h, ro).Add(-x, h, ro);
			if (a > 0)
				O.Add(-x, t, r).Add(-x - a, t).Add(-x - a, 0).Add(-x + t, 0, ro);
			else
				O.Add(-x, 0).Add(-x + t, 0);
			O.Add(-x + t, h - t, r).Add(x - t, h - t, r);
			return O.Add(x - t, 0, a > 0 ? ro : 0).Build();
		}

		// mid-line model of an open profile in the axes of its sketch, or null
		private static SrtThinWall BuildThinWall(object Prof)
		{
			switch (Prof)
			{
				case SrtProfileLeq p:
					return new SrtThinWall().Chain(p.Tf, p.Bf, p.Tf / 2, p.Tf / 2, p.Tf / 2, p.Tf / 2, p.Bf);
				case SrtProfileLun p:
					return new SrtThinWall().Plate(p.FlangeWidth, p.FlangeThickness / 2, p.WebThickness / 2, p.FlangeThickness / 2, p.FlangeThickness)
						.Plate(p.WebThickness / 2, p.FlangeThickness / 2, p.WebThickness / 2, p.Depth, p.WebThickness);
				case SrtProfileI p:
				{
					double y = (p.H - p.Tf) / 2, b = p.Bf / 2;
					return new SrtThinWall().Chain(p.Tf, -b, y, 0, y, b, y).Chain(p.Tf, -b, -y, 0, -y, b, -y)
						.Plate(0, y, 0, -y, p.Tw);
				}
				case SrtProfileChannel p:
				{
					double y = (p.H - p.Tf) / 2, x = p.Tw / 2;
					return new SrtThinWall().Plate(p.Bf, y, x, y, p.Tf).Plate(x, y, x, -y, p.Tw).Plate(x, -y, p.Bf, -y, p.Tf);
				}
				case SrtProfileSheet p:
					return new SrtThinWall().Plate(0, -p.Height / 2, 0, p.Height / 2, p.WebThickness);
				case SrtProfileT p:
				{
					double y = p.Height - p.FlangeThickness / 2, b = p.FlangeWidth / 2;
					return new SrtThinWall().Chain(p.FlangeThickness, -b, y, 0, y, b, y).Plate(0, y, 0, 0, p.WebThickness);
				}
				case SrtProfileClike p:
				{
					double y = (p.H - p.T) / 2, x = p.T / 2, h = p.H / 2;
					if (p.WebDepth > p.T)
					{
						double xl = p.Bf - p.T / 2;
						return new SrtThinWall().Chain(p.T, xl, h - p.WebDepth, xl, y, x, y, x, -y, xl, -y, xl, -h + p.WebDepth);
					}
					return new SrtThinWall().Chain(p.T, p.Bf, y, x, y, x, -y, p.Bf, -y);
				}
				case SrtProfileZ p:
				{
					double t = p.Tw, yt = p.H - t / 2, yb = t / 2, x = t / 2;
					double x1 = p.Lt > t ? p.Bf - t / 2 : p.Bf, x2 = p.Lb > t ? t - p.Bfn + t / 2 : t - p.Bfn;
					SrtThinWall W = new SrtThinWall();
					if (p.Lt > t)
						W.Plate(x1, p.H - p.Lt, x1, yt, t);
					W.Chain(t, x1, yt, x, yt, x, yb, x2, yb);
					if (p.Lb > t)
						W.Plate(x2, yb, x2, p.Lb, t);
					return W;
				}
				case SrtProfileP p:
				{
					double t = p.T, x = p.B / 2 - t / 2, yt = p.H - t / 2;
					if (p.Depth > 0)
						return new SrtThinWall().Chain(t, p.B / 2 + p.Depth, t / 2, x, t / 2, x, yt, -x, yt, -x, t / 2, -p.B / 2 - p.Depth, t / 2);
					return new SrtThinWall().Chain(t, x, 0, x, yt, -x, yt, -x, 0);
				}
			}
			return null;
		}

		// fills the computed properties of the row's profile from its dimensions; torsion,
		// warping, shear centre and shear areas only when bComputeTorsionShear is set
		public override void AutocompleteProf(int iRow)
		{
			object Prof = m_Profs[iRow];
			List<List<SrtPoint>> S = BuildSketch(Prof);
			if (S == null)
				return;
			SrtSectionProps P = new SrtSectionProps(S);
			if (!(P.A > 0))
				return;
			double Wt = P.A * GetRo() * Gravity;
			bool bT = bComputeTorsionShear;
			// open profiles: thin-walled shear centre, warping, torsion and shear areas; u, v are
			// the principal axes for the angles and the Z, x and y for the others
			SrtThinWall W = bT ? BuildThinWall(Prof) : null;
			double Xs = 0, Ys = 0, Cw = 0, Au = 0, Av = 0, J = 0;
			if (W != null)
			{
				W.Solve(out Xs, out Ys, out Cw);
				bool bUv = Prof is SrtProfileLeq || Prof is SrtProfileLun || Prof is SrtProfileZ;
				W.ShearAreas(bUv ? P.Alpha : 0.0, out Au, out Av);
				J = W.J;
			}
			switch (Prof)
			{
				case SrtProfileLeq p:
					p.A = P.A; p.Wt = Wt; p.Zo = P.Xc - P.Xmin;
					p.MomentOfInertia = P.Ix; p.Iv = P.Imin;
					p.S = P.Sx; p.Snp = P.SxBottom; p.Z = P.Zx; p.Per = P.Per;
					if (bT)
					{
						p.J = J; p.Cw = Cw; p.Au = Au; p.Av = Av;
						p.ShearCenterDistance = Math.Sqrt((Xs - P.Xc) * (Xs - P.Xc) + (Ys - P.Yc) * (Ys - P.Yc));
					}
					break;
				case SrtProfileLun p:
					p.Area = P.A; p.LinearWeight = Wt;
					p.CentroidX = P.Xc - P.Xmin; p.CentroidY = P.Yc - P.Ymin;
					p.MomentOfInertiaX = P.Ix; p.MomentOfInertiaY = P.Iy; p.PrincipalInertiaV = P.Imin;
					p.SectionModulusX = P.Sx; p.SectionModulusY = P.Sy; p.FlangeSectionModulus = P.SxBottom;
					p.PlasticModulusX = P.Zx; p.PlasticModulusY = P.Zy;
					p.TangentAlpha = Math.Abs(Math.Tan(P.Alpha)); p.Perimeter = P.Per;
					if (bT)
					{
						p.TorsionalConstant = J; p.WarpingConstant = Cw;
						p.EccentricityX = Math.Abs(Xs - P.Xc); p.EccentricityY = Math.Abs(Ys - P.Yc);
						p.ShearAreaU = Au; p.ShearAreaV = Av;
					}
					break;
				case SrtProfileI p:
					p.A = P.A; p.Wt = Wt; p.Ix = P.Ix; p.Iy = P.Iy;
					p.S = P.Sx; p.Sy = P.Sy; p.Svp = P.SxTop; p.Zx = P.Zx; p.Zy = P.Zy; p.Per = P.Per;
					if (bT)
					{
						p.J = J; p.Cw = Cw; p.Au = Au; p.Av = Av;
					}
					break;
				case SrtProfileChannel p:
					p.A = P.A; p.Wt = Wt; p.Xo = P.Xc - P.Xmin; p.Ix = P.Ix; p.Iy = P.Iy;
					p.S = P.Sx; p.Sy = P.Sy; p.Svp = P.SxTop; p.Zx = P.Zx; p.Zy = P.Zy; p.Per = P.Per;
					if (bT)
					{
						p.ShearCenterOffset = Math.Abs(Xs - P.Xc); p.J = J; p.Cw = Cw; p.Au = Au; p.Av = Av;
					}
					break;
				case SrtProfileSheet p:
					p.Area = P.A; p.Weight = Wt; p.MomentInertiaX = P.Ix; p.MomentInertiaY = P.Iy;
					p.SectionModulusX = P.Sx; p.SectionModulusY = P.Sy;
					p.PlasticModulusX = P.Zx; p.PlasticModulusY = P.Zy; p.Perimeter = P.Per;
					if (bT)
					{
						p.TorsionConstant = J; p.WarpingConstant = Cw; p.ShearAreaX = Au; p.ShearAreaY = Av;
					}
					break;
				case SrtProfileT p:
					p.Area = P.A; p.Weight = Wt; p.CentroidY = P.Yc - P.Ymin;
					p.MomentInertiaX = P.Ix; p.MomentInertiaY = P.Iy;
					p.SectionModulusX = P.Sx; p.SectionModulusY = P.Sy; p.SectionModulusVp = P.SxTop;
					p.PlasticModulusX = P.Zx; p.PlasticModulusY = P.Zy; p.Perimeter = P.Per;
					if (bT)
					{
						p.TorsionConstant = J; p.WarpingConstant = Cw; p.Eccentricity = Math.Abs(Ys - P.Yc);
						p.ShearAreaX = Au; p.ShearAreaY = Av;
					}
					break;
				case SrtProfilePipe p:
					p.A = P.A; p.Wt = Wt; p.I = P.Ix; p.S = P.Sx; p.Z = P.Zx; p.Per = P.Per;
					if (bT)
					{
						double d = p.H - 2 * p.Tw;
						p.J = Math.PI * (Math.Pow(p.H, 4) - Math.Pow(d, 4)) / 32; p.Au = P.A / 2;
					}
					break;
				case SrtProfileTubeSq p:
					p.A = P.A; p.Wt = Wt; p.I = P.Ix; p.S = P.Sx; p.Svp = P.SxTop; p.Z = P.Zx; p.Per = P.Per;
					if (bT)
					{
						BoxTorsion(p.H, p.H, p.T, p.T, p.R, out J, out Cw);
						p.J = J; p.Cw = Cw; p.Au = 2 * (p.H - p.T) * p.T;
					}
					break;
				case SrtProfileTubeRc p:
					p.A = P.A; p.Wt = Wt; p.Ix = P.Ix; p.Iy = P.Iy;
					p.S = P.Sx; p.Sy = P.Sy; p.Svp = P.SxTop; p.Zx = P.Zx; p.Zy = P.Zy; p.Per = P.Per;
					if (bT)
					{
						BoxTorsion(p.Bf, p.H, p.Tw, p.Tf, p.R, out J, out Cw);
						p.J = J; p.Cw = Cw; p.Au = 2 * (p.Bf - p.Tw) * p.Tf; p.Av = 2 * (p.H - p.Tf) * p.Tw;
					}
					break;
				case SrtProfileClike p:
					p.A = P.A; p.Wt = Wt; p.Xo = P.Xc - P.Xmin; p.Ix = P.Ix; p.Iy = P.Iy;
					p.S = P.Sx; p.Sy = P.Sy; p.Svp = P.SxTop; p.Zx = P.Zx; p.Zy = P.Zy; p.Per = P.Per;
					if (bT)
					{
						p.ShearCentreOffset = Math.Abs(Xs - P.Xc); p.J = J; p.Cw = Cw; p.Au = Au; p.Av = Av;
					}
					break;
				case SrtProfileRound p:
					p.A = P.A; p.Wt = Wt; p.I = P.Ix; p.S = P.Sx; p.Z = P.Zx; p.Per = P.Per;
					if (bT)
					{
						p.J = Math.PI * Math.Pow(p.H, 4) / 32; p.Au = 0.9 * P.A;
					}
					break;
				case SrtProfileSquare p:
					p.A = P.A; p.Wt = Wt; p.I = P.Ix; p.S = P.Sx; p.Z = P.Zx; p.Per = P.Per;
					if (bT)
					{
						p.J = 0.1406 * Math.Pow(p.H, 4); p.Cw = 0; p.Au = 5.0 / 6.0 * P.A;
					}
					break;
				case SrtProfileRope p:
					// the metal area of a rope depends on its lay: the full circle only when none is given
					if (!(p.A > 0))
						p.A = P.A;
					p.Wt = p.A * GetRo() * Gravity;
					break;
				case SrtProfileZ p:
					p.A = P.A; p.Wt = Wt; p.Xo = P.Xc - P.Xmin; p.Yo = P.Yc - P.Ymin;
					p.Ix = P.Ix; p.Iy = P.Iy; p.Iv = P.Imin; p.Zx = P.Zx; p.Zy = P.Zy; p.Per = P.Per;
					if (bT)
					{
						p.J = J; p.Cw = Cw; p.EccentricityX = Math.Abs(Xs - P.Xc); p.EccentricityY = Math.Abs(Ys - P.Yc);
						p.Au = Au; p.Av = Av;
					}
					break;
				case SrtProfileP p:
					p.A = P.A; p.Wt = Wt; p.Ix = P.Ix; p.Iy = P.Iy; p.Yo = P.Yc - P.Ymin;
					p.S = P.Sx; p.Sy = P.Sy; p.Zx = P.Zx; p.Zy = P.Zy; p.Per = P.Per;
					if (bT)
					{
						p.J = J; p.Cw = Cw; p.Eccentricity = Math.Abs(Ys - P.Yc); p.Au = Au; p.Av = Av;
					}
					break;
			}
			GC.KeepAlive(this);
		}

		// closed box b x h (outer), walls tw (vertical) and tf (horizontal), outer corner radius
		// r: Bredt's J on the mid-line, and the box's warping constant
		private static void BoxTorsion(double B, double H, double tw, double tf, double r, out double J, out double Cw)
		{
			double b = B - tw, h = H - tf, tm = (tw + tf) / 2;
			double rm = Math.Min(Math.Max(r - tm / 2, 0), Math.Min(b, h) / 2);
			double Am = b * h - (4 - Math.PI) * rm * rm;
			double fLt = 2 * (b - 2 * rm) / tf + 2 * (h - 2 * rm) / tw + 2 * Math.PI * rm / tm;
			J = 4 * Am * Am / fLt;
			double q = h * tf - b * tw, s = b * tw + h * tf;
			Cw = b * b * h * h * q * q * (b * tf + h * tw) / (24 * s * s);
		}
	}
}
