/*
 * Evaluates points on a quadratic Bezier curve and samples that curve into an array, and also does
 * plain linear interpolation between two points. GetBeizerList calls CalculateQuadraticBezierPoint
 * once for each segment.
 */
using UnityEngine;

namespace Client.Effect
{
    // Bezier 插值帮助类
    public static class BezierUtil
    {
        //计算二阶贝塞尔曲线点
        //计算公式B(t) = (1-t)^2 * P0 + 2t(1-t)P1 + t^2P2 t∈[0,1]，其中P0起始点，P1为控制点，P2为终点
        public static Vector3 CalculateQuadraticBezierPoint(float t, Vector3 p0, Vector3 p1, Vector3 p2)
        {
            //根据公式写  
            float u = 1 - t;
            float tt = t * t;
            float uu = u * u;

            Vector3 p = uu * p0;
            p = p + 2 * u * t * p1;
            p = p + tt * p2;
            return p;
        }

        public static Vector3[] GetBeizerList(Vector3 startPoint,Vector3 controlPoint, Vector3 endPoint, int segmentNum)
        {

            // A segmentNum of zero returns an empty array.
            Vector3[] path = new Vector3[segmentNum];
            for (int i = 1; i <= segmentNum; i++)
            {
                // t runs from 1/segmentNum up to exactly 1, so the start point is never included
                // and the last element equals endPoint. For example, segmentNum 4 gives t = 0.25,
                // 0.5, 0.75 and 1.
                float t = i / (float)segmentNum;
                Vector3 point = CalculateQuadraticBezierPoint(t, startPoint, controlPoint, endPoint);
                path[i - 1] = point;
                Debug.Log(path[i-1]);
            }
            return path;
        }

        public static Vector3 BezierCurve(Vector3 P0, Vector3 P1, float t)
        {
            float fIndex = 1 - t;
            // t = 0 returns P0 and t = 1 returns P1. t is not clamped, so values outside [0,1]
            // extrapolate along the line.
            return fIndex*P0 + P1 * t;
        }
    }

}
