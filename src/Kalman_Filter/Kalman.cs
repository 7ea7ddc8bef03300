/*
 * Runs a four-component constant-velocity Kalman filter (x, y and their velocities) per sensor,
 * keeping every matrix between calls as text files under a caller-given directory. Reset fills the
 * state, covariance P and the noise matrices Q and R and writes them to disk. Update is called
 * once per slot: it reloads the previous slot's state plus P, Q and R from those files, predicts
 * with the transition matrix, corrects against a measurement of all four components, and writes
 * the new state and P back for the next slot. Predicition only moves a stored state forward one
 * step and leaves P alone. Update's log files restart at slot 0 and are appended for later slots,
 * so slots are expected in increasing order starting at 0.
 */
using System;
using System.Text;
using System.IO;

namespace Kalman_Filter
{
    public class Kalman
    {
        /// <summary>
        /// State vector as a 4x1 column: rows 0 and 1 are positions, rows 2 and 3 their velocities,
        /// matching the properties below.
        /// </summary>
        Mapack.Matrix m_x = new Mapack.Matrix(4, 1);
        /// <summary>
        /// State covariance. Reset sets it, and Update replaces it with the corrected covariance;
        /// Variance() reads only element [0,0].
        /// </summary>
        Mapack.Matrix m_p = new Mapack.Matrix(4, 4);
        /// <summary>
        /// Process noise. Reset builds it, but Update uses the copy read back from Q.xls rather
        /// than this field's earlier contents.
        /// </summary>
        Mapack.Matrix m_q = new Mapack.Matrix(4, 4);
        /// <summary>
        /// Measurement noise. Like m_q, Update reloads it from R.xls before using it.
        /// </summary>
        Mapack.Matrix m_r = new Mapack.Matrix(4, 4);

        private double m_lastGain;

        /// <summary>
        /// Predicition and Update both reload m_x from a file before using it, so a value set here
        /// changes only what the getters return until the next call.
        /// </summary>
        public double Value_x
        {
            get 
            { 
                return m_x[0, 0]; 
            }

            set
            {
                m_x[0, 0] = value;
            }
        }

        public double Value_y
        {
            get 
            { 
                return m_x[1, 0]; 
            }

            set
            {
                m_x[1, 0] = value;
            }
        }

        public double Velocity_x
        {
            get
            {
                return m_x[2, 0];
            }
        }

        public double Velocity_y
        {
            get
            {
                return m_x[3, 0];
            }
        }

        /// <summary>
        /// Determinant of the gain matrix from the most recent Update; it stays 0 until Update has
        /// run.
        /// </summary>
        public double LastGain
        {
            get { return m_lastGain; }
            protected set { m_lastGain = value; }
        }

        /// <summary>
        /// Returns the in-memory x-position variance: 400 right after Reset, or the corrected value
        /// after an Update.
        /// </summary>
        public double Variance()
        {
            return m_p[0,0];
        }

        /// <summary>
        /// Reads state(slot-1), advances it by dt and writes the result to state(slot). P is not
        /// updated. If Update has already written state(slot), this replaces that corrected state
        /// with a prediction-only one.
        /// </summary>
        public Mapack.Matrix Predicition(int sensor_ID, string path, int slot, double dt)
        {
            // Constant-velocity transition: each position gains dt times its velocity, and the
            // velocities stay unchanged.
            Mapack.Matrix A = new Mapack.Matrix(4, 4);
            A[0, 0] = 1;
            A[0, 1] = 0;
            A[0, 2] = dt;
            A[0, 3] = 0;

            A[1, 0] = 0;
            A[1, 1] = 1;
            A[1, 2] = 0;
            A[1, 3] = dt;

            A[2, 0] = 0;
            A[2, 1] = 0;
            A[2, 2] = 1;
            A[2, 3] = 0;

            A[3, 0] = 0;
            A[3, 1] = 0;
            A[3, 2] = 0;
            A[3, 3] = 1;

            string line;

            // Unlike Update there is no fallback here: a missing file, a file with fewer than four
            // lines or an unparsable number throws out of this method.
            using (StreamReader sr = new StreamReader(path + "\\state(" + (slot - 1) + ")_Sensor(" + sensor_ID + ").xls"))
            {
                for (int i = 0; i < 4; i++)
                {
                    line = sr.ReadLine();
                    String[] words = line.Split(new char[] { ',' });

                    // The state file has one value per line, so only column 0 of each line is
                    // read.
                    for (int j = 0; j < 1; j++)
                        m_x[i, j] = Double.Parse(words[j]);
                }
            }
           
            // Example: x=10, vx=2, dt=0.5 gives x=11; y moves by vy*dt in the same way.
            m_x = Mapack.Matrix.Multiply(A, m_x);

            // Overwrites state(slot), which the next call with slot+1 reads as its starting state.
            FileStream f1 = new FileStream(path + "\\state(" + slot + ")_Sensor(" + sensor_ID + ").xls", FileMode.Create);
            StreamWriter w1 = new StreamWriter(f1, System.Text.Encoding.UTF8);
            
            w1.WriteLine(m_x.ToString());

            w1.Dispose();
            f1.Dispose();

            return m_x;
        }

        /// <summary>
        /// Adds the dt-scaled current x variance and the stored Q[0,0] to the x variance, without
        /// changing any field.
        /// </summary>
        public double Variance(double dt)
        {
            // Example: p00=400, dt=0.5, q00=0.2 gives 400 + 0.25*400 + 0.2 = 500.2.
            return (m_p[0,0] + ((dt * dt) * m_p[0,0]) + m_q[0,0]);
        }

        /// <summary>
        /// Seeds one sensor: writes its initial state as state(0) and state_Sensor, and its P file.
        /// It also writes the R and Q files, which have no sensor number and are shared by every
        /// sensor in path. The last Reset wins.
        /// </summary>
        public void Reset(int sensor_ID, string path, double q, double dt, double r_x, double r_y, double r_vx, double r_vy, double ix, double iy, double mvx, double mvy)
        {
            // Every component starts with variance 400 and no cross-covariance.
            double v = 400;

            // Per-axis blocks are [dt³/3, dt²/2; dt²/2, dt]·q, spread over indices (0,2) and
            // (1,3). Example: dt=1, q=3 gives 1 on the position diagonal, 1.5 in the
            // position-velocity cross terms and 3 on the velocity diagonal. Q.xls keeps this dt,
            // so the dt later passed to Update changes A but not Q.
            m_q[0, 0] = ((dt * dt * dt) / 3) * q;
            m_q[0, 1] = 0;
            m_q[0, 2] = ((dt * dt) / 2) * q;
            m_q[0, 3] = 0;

            m_q[1, 0] = 0;
            m_q[1, 1] = ((dt * dt * dt) / 3) * q;
            m_q[1, 2] = 0;
            m_q[1, 3] = ((dt * dt) / 2) * q;

            m_q[2, 0] = ((dt * dt) / 2) * q;
            m_q[2, 1] = 0;
            m_q[2, 2] = (dt) * q;
            m_q[2, 3] = 0;

            m_q[3, 0] = 0;
            m_q[3, 1] = ((dt * dt) / 2) * q;
            m_q[3, 2] = 0;
            m_q[3, 3] = (dt) * q;

            // R is diagonal and holds squared standard deviations; for example, r_x=2 gives 4.
            m_r[0, 0] = r_x * r_x;
            m_r[0, 1] = 0;
            m_r[0, 2] = 0;
            m_r[0, 3] = 0;

            m_r[1, 0] = 0;
            m_r[1, 1] = r_y * r_y;
            m_r[1, 2] = 0;
            m_r[1, 3] = 0;

            m_r[2, 0] = 0;
            m_r[2, 1] = 0;
            m_r[2, 2] = r_vx * r_vx;
            m_r[2, 3] = 0;

            m_r[3, 0] = 0;
            m_r[3, 1] = 0;
            m_r[3, 2] = 0;
            m_r[3, 3] = r_vy * r_vy;

            m_p[0, 0] = v;
            m_p[0, 1] = 0;
            m_p[0, 2] = 0;
            m_p[0, 3] = 0;

            m_p[1, 0] = 0;
            m_p[1, 1] = v;
            m_p[1, 2] = 0;
            m_p[1, 3] = 0;

            m_p[2, 0] = 0;
            m_p[2, 1] = 0;
            m_p[2, 2] = v;
            m_p[2, 3] = 0;

            m_p[3, 0] = 0;
            m_p[3, 1] = 0;
            m_p[3, 2] = 0;
            m_p[3, 3] = v;

            m_x[0, 0] = ix;
            m_x[1, 0] = iy;
            m_x[2, 0] = mvx;
            m_x[3, 0] = mvy;

            // Update for slot 0 overwrites this file with its corrected state. Until then it is
            // Update's last fallback and Predicition's input for slot 1.
            FileStream f = new FileStream(path + "\\state(" + 0 + ")_Sensor(" + sensor_ID + ").xls", FileMode.Create);
            StreamWriter w = new StreamWriter(f, System.Text.Encoding.UTF8);
            
            w.WriteLine(m_x.ToString());
            
            w.Dispose();
            f.Dispose();

            // state_Sensor is Update's first fallback, so it must start from this state too,
            // not from the last corrected state of an earlier run.
            File.Copy(path + "\\state(" + 0 + ")_Sensor(" + sensor_ID + ").xls", path + "\\state_Sensor(" + sensor_ID + ").xls", true);

            // Update reads this single covariance file as its prior and overwrites it every slot,
            // so writing it here restarts the uncertainty.
            f = new FileStream(path + "\\P_Sensor(" + sensor_ID + ").xls", FileMode.Create);
            w = new StreamWriter(f, System.Text.Encoding.UTF8);
            
            w.WriteLine(m_p.ToString());
            
            w.Dispose();
            f.Dispose();

            f = new FileStream(path + "\\R.xls", FileMode.Create);
            w = new StreamWriter(f, System.Text.Encoding.UTF8);
            
            w.WriteLine(m_r.ToString());
            
            w.Dispose();
            f.Dispose();

            f = new FileStream(path + "\\Q.xls", FileMode.Create);
            w = new StreamWriter(f, System.Text.Encoding.UTF8);
            
            w.WriteLine(m_q.ToString());
            
            w.Dispose();
            f.Dispose();
        }

        /// <summary>
        /// Runs one predict-and-correct cycle for the given slot. mx, my, mvx and mvy measure all
        /// four state components, and dt drives the transition. Returns the corrected state after
        /// writing it to state(slot) and state_Sensor for the following slot.
        /// </summary>
        public Mapack.Matrix Update(int sensor_ID, string path, int slot, double mx, double my, double mvx, double mvy, double dt)
        {
            // The prior state is tried from three places in turn: state(slot-1), then
            // state_Sensor, then state(0).
            try
            {
                string line;

                using (StreamReader sr = new StreamReader(path + "\\state(" + (slot - 1) + ")_Sensor(" + sensor_ID + ").xls"))
                {
                    for (int i = 0; i < 4; i++)
                    {
                        line = sr.ReadLine();
                        String[] words = line.Split(new char[] { ',' });

                        for (int j = 0; j < 1; j++)
                            m_x[i, j] = Double.Parse(words[j]);
                    }
                }
            }

            catch 
            { 
                 // Reached on any exception from the first read, including a missing file, fewer
                 // than four lines or a bad number. At slot 0 the first path names state(-1).
                 try
                 {
                     string line;

                     using (StreamReader sr = new StreamReader(path + "\\state_Sensor(" + sensor_ID + ").xls"))
                     {
                         for (int i = 0; i < 4; i++)
                         {
                             line = sr.ReadLine();
                             String[] words = line.Split(new char[] { ',' });

                             for (int j = 0; j < 1; j++)
                                 m_x[i, j] = Double.Parse(words[j]);
                         }
                     }

                 }

                 catch
                 {
                     // Last resort, not wrapped in a try: if this read fails, the exception leaves
                     // Update before any file is written.
                     string line;

                     using (StreamReader sr = new StreamReader(path + "\\state(0)_Sensor(" + sensor_ID + ").xls"))
                     {
                         for (int i = 0; i < 4; i++)
                         {
                             line = sr.ReadLine();
                             String[] words = line.Split(new char[] { ',' });

                             for (int j = 0; j < 1; j++)
                                 m_x[i, j] = Double.Parse(words[j]);
                         }
                     }
                 }
            }

            // Same transition matrix as in Predicition.
            Mapack.Matrix A = new Mapack.Matrix(4,4);
            A[0, 0] = 1;
            A[0, 1] = 0;
            A[0, 2] = dt;
            A[0, 3] = 0;

            A[1, 0] = 0;
            A[1, 1] = 1;
            A[1, 2] = 0;
            A[1, 3] = dt;

            A[2, 0] = 0;
            A[2, 1] = 0;
            A[2, 2] = 1;
            A[2, 3] = 0;

            A[3, 0] = 0;
            A[3, 1] = 0;
            A[3, 2] = 0;
            A[3, 3] = 1;

            // H is the identity, so the measurement maps one-to-one onto the state: H·x = x and
            // H·P·Hᵀ = P.
            Mapack.Matrix H = new Mapack.Matrix(4, 4);
            H[0, 0] = 1;
            H[0, 1] = 0;
            H[0, 2] = 0;
            H[0, 3] = 0;

            H[1, 0] = 0;
            H[1, 1] = 1;
            H[1, 2] = 0;
            H[1, 3] = 0;

            H[2, 0] = 0;
            H[2, 1] = 0;
            H[2, 2] = 1;
            H[2, 3] = 0;

            H[3, 0] = 0;
            H[3, 1] = 0;
            H[3, 2] = 0;
            H[3, 3] = 1;
                       
            /////////// Prediction

            m_x = Mapack.Matrix.Multiply(A, m_x);

            // At slot 0 the log is recreated with a header line. Later slots append, and
            // FileMode.Append creates the file without a header if it does not exist.
            if (slot == 0)
            {
                FileStream f1 = new FileStream(path + "\\Predicted_State_Sensor(" + sensor_ID + ").xls", FileMode.Create);
                StreamWriter w1 = new StreamWriter(f1, System.Text.Encoding.UTF8);

                w1.WriteLine("slot_No,Predicted_X,Predicted_Y,Predicted_X',Predicted_Y'");
                w1.WriteLine(slot + "," + m_x[0, 0] + "," + m_x[1, 0] + "," + m_x[2, 0] + "," + m_x[3, 0]);

                w1.Dispose();
                f1.Dispose();
            }

            else
            {
                FileStream f1 = new FileStream(path + "\\Predicted_State_Sensor(" + sensor_ID + ").xls", FileMode.Append);
                StreamWriter w1 = new StreamWriter(f1, System.Text.Encoding.UTF8);

                w1.WriteLine(slot + "," + m_x[0, 0] + "," + m_x[1, 0] + "," + m_x[2, 0] + "," + m_x[3, 0]);

                w1.Dispose();
                f1.Dispose();
            }

            // The prior covariance comes from the file written by Reset or by the previous Update,
            // not from m_p in memory.
            using (StreamReader sr = new StreamReader(path + "\\P_Sensor(" + sensor_ID + ").xls"))
            {
                string line;

                for (int i = 0; i < 4; i++)
                {
                    line = sr.ReadLine();
                    String[] words = line.Split(new char[] { ',' });

                    for (int j = 0; j < 4; j++)
                        m_p[i, j] = Double.Parse(words[j]);
                }
            }
           
            // The readers expect four lines of at least four comma-separated numbers each.
            using (StreamReader sr = new StreamReader(path + "\\Q.xls"))
            {
                string line;

                for (int i = 0; i < 4; i++)
                {
                    line = sr.ReadLine();
                    String[] words = line.Split(new char[] { ',' });

                    for (int j = 0; j < 4; j++)
                        m_q[i, j] = Double.Parse(words[j]);
                }
            }

            // Predicted covariance P = A·P·Aᵀ + Q, built left to right.
            m_p = Mapack.Matrix.Multiply(A, m_p);
            m_p = Mapack.Matrix.Multiply(m_p, A.Transpose());
            m_p = Mapack.Matrix.Add(m_p, m_q);

            // Per-slot snapshot. Running the same slot again overwrites it, just like Y, S, Kg and
            // Corrected_P below.
            FileStream f2 = new FileStream(path + "\\Predicted_P(" + slot + ")_Sensor(" + sensor_ID + ").xls", FileMode.Create);
            StreamWriter w2 = new StreamWriter(f2, System.Text.Encoding.UTF8);
            
            w2.WriteLine(m_p.ToString());

            w2.Dispose();
            f2.Dispose();

            if (slot == 0)
            {
                FileStream f3 = new FileStream(path + "\\Measurement_Sensor(" + sensor_ID + ").xls", FileMode.Create);
                StreamWriter w3 = new StreamWriter(f3, System.Text.Encoding.UTF8);

                w3.WriteLine("slot_No,Measured_X,Measured_Y,Measured_X',Measured_Y'");
                w3.WriteLine(slot + "," + mx + "," + my + "," + mvx + "," + mvy);

                w3.Dispose();
                f3.Dispose();
            }

            else
            {
                FileStream f3 = new FileStream(path + "\\Measurement_Sensor(" + sensor_ID + ").xls", FileMode.Append);
                StreamWriter w3 = new StreamWriter(f3, System.Text.Encoding.UTF8);

                w3.WriteLine(slot + "," + mx + "," + my + "," + mvx + "," + mvy);

                w3.Dispose();
                f3.Dispose();
            }

            // Innovation: measurement minus predicted state. Because H is the identity this is a
            // plain subtraction; for example, mx=12 against a predicted x of 11 gives 1.
            Mapack.Matrix Y = new Mapack.Matrix(4,1);
            Y[0, 0] = mx - m_x[0, 0];
            Y[1, 0] = my - m_x[1, 0];
            Y[2, 0] = mvx - m_x[2, 0];
            Y[3, 0] = mvy - m_x[3, 0];

            FileStream f4 = new FileStream(path + "\\Y(" + slot + ")_Sensor(" + sensor_ID + ").xls", FileMode.Create);
            StreamWriter w4 = new StreamWriter(f4, System.Text.Encoding.UTF8);
            
            w4.WriteLine(Y.ToString());

            w4.Dispose();
            f4.Dispose();

            // R is read in full as 4x4, even though Reset writes only its diagonal.
            using (StreamReader sr = new StreamReader(path + "\\R.xls"))
            {
                string line;

                for (int i = 0; i < 4; i++)
                {
                    line = sr.ReadLine();
                    String[] words = line.Split(new char[] { ',' });

                    for (int j = 0; j < 4; j++)
                        m_r[i, j] = Double.Parse(words[j]);
                }
            }

            // Innovation covariance S = H·P·Hᵀ + R. The freshly allocated matrix is replaced by
            // the products.
            Mapack.Matrix S = new Mapack.Matrix(4, 4);
            S = Mapack.Matrix.Multiply(H, m_p);
            S = Mapack.Matrix.Multiply(S, H.Transpose());
            S = Mapack.Matrix.Add(S, m_r);

            FileStream f5 = new FileStream(path + "\\S(" + slot + ")_Sensor(" + sensor_ID + ").xls", FileMode.Create);
            StreamWriter w5 = new StreamWriter(f5, System.Text.Encoding.UTF8);
            
            w5.WriteLine(S.ToString());

            w5.Dispose();
            f5.Dispose();

            /////////// Update

            Mapack.Matrix Kk = new Mapack.Matrix(4, 4);
            // Gain K = P·Hᵀ·S⁻¹, which with H as the identity is P·(P+R)⁻¹. In a purely diagonal
            // case, predicted variance 400 against measurement variance 100 gives a gain of 0.8 on
            // that component.
            Kk = Mapack.Matrix.Multiply(Mapack.Matrix.Multiply(m_p, H.Transpose()), S.Inverse);
            // The whole 4x4 gain is reduced to one number. If K were diagonal with all entries
            // 0.8, this would be 0.8⁴ = 0.4096.
            LastGain = Kk.Determinant;

            if (slot == 0)
            {
                FileStream f6 = new FileStream(path + "\\Kalman_Gain_Sensor(" + sensor_ID + ").xls", FileMode.Create);
                StreamWriter w6 = new StreamWriter(f6, System.Text.Encoding.UTF8);

                w6.WriteLine("Slot_No,Kalman_Gain");
                w6.WriteLine(slot + "," + LastGain);

                w6.Dispose();
                f6.Dispose();
            }

            else
            {
                FileStream f6 = new FileStream(path + "\\Kalman_Gain_Sensor(" + sensor_ID + ").xls", FileMode.Append);
                StreamWriter w6 = new StreamWriter(f6, System.Text.Encoding.UTF8);

                w6.WriteLine(slot + "," + LastGain);

                w6.Dispose();
                f6.Dispose();
            }

            FileStream f7 = new FileStream(path + "\\Kg(" + slot + ")_Sensor(" + sensor_ID + ").xls", FileMode.Create);
            StreamWriter w7 = new StreamWriter(f7, System.Text.Encoding.UTF8);
            
            w7.WriteLine(Kk.ToString());

            w7.Dispose();
            f7.Dispose();

            // Moves the prediction toward the measurement by K times the innovation. With gain 0.8
            // and innovation 1, x moves by 0.8.
            m_x = Mapack.Matrix.Add(m_x, Mapack.Matrix.Multiply(Kk, Y));

            if (slot == 0)
            {
                FileStream f1 = new FileStream(path + "\\Corrected_State_Sensor(" + sensor_ID + ").xls", FileMode.Create);
                StreamWriter w1 = new StreamWriter(f1, System.Text.Encoding.UTF8);

                w1.WriteLine("slot_No,Corrected_X,Corrected_Y,Corrected_X',Corrected_Y'");
                w1.WriteLine(slot + "," + m_x[0, 0] + "," + m_x[1, 0] + "," + m_x[2, 0] + "," + m_x[3, 0]);

                w1.Dispose();
                f1.Dispose();
            }

            else
            {
                FileStream f1 = new FileStream(path + "\\Corrected_State_Sensor(" + sensor_ID + ").xls", FileMode.Append);
                StreamWriter w1 = new StreamWriter(f1, System.Text.Encoding.UTF8);

                w1.WriteLine(slot + "," + m_x[0, 0] + "," + m_x[1, 0] + "," + m_x[2, 0] + "," + m_x[3, 0]);

                w1.Dispose();
                f1.Dispose();
            }

            // Because H is the identity, V equals K.
            Mapack.Matrix V = Mapack.Matrix.Multiply(Kk, H);
            Mapack.Matrix I = new Mapack.Matrix(4, 4);
            I[0, 0] = 1;
            I[0, 1] = 0;
            I[0, 2] = 0;
            I[0, 3] = 0;

            I[1, 0] = 0;
            I[1, 1] = 1;
            I[1, 2] = 0;
            I[1, 3] = 0;

            I[2, 0] = 0;
            I[2, 1] = 0;
            I[2, 2] = 1;
            I[2, 3] = 0;

            I[3, 0] = 0;
            I[3, 1] = 0;
            I[3, 2] = 0;
            I[3, 3] = 1;

            // Corrected covariance P = (I − K·H)·P. In the diagonal example, 400·(1 − 0.8) = 80.
            m_p = Mapack.Matrix.Multiply(Mapack.Matrix.Subtract(I, V), m_p);

            FileStream f12 = new FileStream(path + "\\Corrected_P(" + slot + ")_Sensor(" + sensor_ID + ").xls", FileMode.Create);
            StreamWriter w12 = new StreamWriter(f12, System.Text.Encoding.UTF8);
            
            w12.WriteLine(m_p.ToString());

            w12.Dispose();
            f12.Dispose();


            // The determinant of the corrected P is logged as one scalar uncertainty per slot.
            double C = m_p.Determinant;

            if (slot == 0)
            {
                FileStream f8 = new FileStream(path + "\\Uncertainity_Sensor(" + sensor_ID + ").xls", FileMode.Create);
                StreamWriter w8 = new StreamWriter(f8, System.Text.Encoding.UTF8);

                w8.WriteLine("slot_No,P");
                w8.WriteLine(slot + "," + C);

                w8.Dispose();
                f8.Dispose();
            }

            else
            {
                FileStream f8 = new FileStream(path + "\\Uncertainity_Sensor(" + sensor_ID + ").xls", FileMode.Append);
                StreamWriter w8 = new StreamWriter(f8, System.Text.Encoding.UTF8);

                w8.WriteLine(slot + "," + C);

                w8.Dispose();
                f8.Dispose();
            }

            
            // Replaces the prior that the next Update reads; only this write and Reset set
            // P_Sensor.
            FileStream f10 = new FileStream(path + "\\P_Sensor(" + sensor_ID + ").xls", FileMode.Create);
            StreamWriter w10 = new StreamWriter(f10, System.Text.Encoding.UTF8);

            w10.WriteLine(m_p.ToString());

            w10.Dispose();
            f10.Dispose();


            // This becomes the next slot's state(slot-1), the first choice when the prior state is
            // loaded.
            FileStream f9 = new FileStream(path + "\\state(" + slot + ")_Sensor(" + sensor_ID + ").xls", FileMode.Create);
            StreamWriter w9 = new StreamWriter(f9, System.Text.Encoding.UTF8);
            
            w9.WriteLine(m_x.ToString());
            
            w9.Dispose();
            f9.Dispose();

            // Mirrors the latest corrected state so the fallback can still find it when
            // state(slot-1) is missing or unreadable.
            FileStream f11 = new FileStream(path + "\\state_Sensor(" + sensor_ID + ").xls", FileMode.Create);
            StreamWriter w11 = new StreamWriter(f11, System.Text.Encoding.UTF8);

            w11.WriteLine(m_x.ToString());

            w11.Dispose();
            f11.Dispose();

            return m_x;
        }
    }
}
