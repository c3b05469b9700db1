// Stand-in simple de Cinemachine, pas le paquet : les types et membres qu'appellent CameraInitializer et
// CameraLock, et le pipeline de la caméra que l'hôte fait tourner.
using System;
using UnityEngine;

namespace Cinemachine
{
    [AttributeUsage(AttributeTargets.Class)]
    public class SaveDuringPlay : Attribute { }

    public static class CinemachineCore
    {
        // étapes du pipeline de la caméra, dans leur ordre
        public enum Stage { Body, Aim, Noise, Finalize }
    }

    public struct CameraState
    {
        public Vector3 RawPosition;
    }

    public class CinemachineVirtualCameraBase : MonoBehaviour
    {
        public CameraState State;

        // hôte : fait passer l'état de la caméra par chaque étape du pipeline, à travers ses extensions
        public void UpdateCameraState(float deltaTime)
        {
            foreach (CinemachineCore.Stage stage in Enum.GetValues<CinemachineCore.Stage>())
                foreach (CinemachineExtension extension in gameObject.Components<CinemachineExtension>())
                    extension.RunStage(this, stage, ref State, deltaTime);
        }
    }

    public abstract class CinemachineExtension : MonoBehaviour
    {
        internal void RunStage(CinemachineVirtualCameraBase vcam, CinemachineCore.Stage stage, ref CameraState state, float deltaTime)
            => PostPipelineStageCallback(vcam, stage, ref state, deltaTime);

        protected abstract void PostPipelineStageCallback(CinemachineVirtualCameraBase vcam, CinemachineCore.Stage stage, ref CameraState state, float deltaTime);
    }

    public class CinemachineConfiner2D : MonoBehaviour
    {
        // faux tant que la forme de confinement doit être recalculée
        public bool CacheValid { get; private set; } = true;

        public void InvalidateCache() { CacheValid = false; }
    }
}
