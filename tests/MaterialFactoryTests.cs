/*
 * Checks that a MaterialFactory caches one DontSave material per declared shader and rejects an
 * undeclared one with ArgumentException. It also checks that Dispose destroys what the factory
 * cached, so the next Get builds a new material.
 */
using System;
using UnityEngine;
using UnityEngine.PostProcessing;
using Xunit;

namespace Tests
{
    public class MaterialFactoryTests
    {
        [Fact]
        public void J23_OneMaterialPerShaderUntilDisposed()
        {
            EngineHost.DeclareShader("Hidden/Post FX/Bloom");
            var factory = new MaterialFactory();
            Material bloom = factory.Get("Hidden/Post FX/Bloom");
            Assert.Equal("PostFX - Bloom", bloom.name);
            Assert.Equal(HideFlags.DontSave, bloom.hideFlags);
            Assert.Same(bloom, factory.Get("Hidden/Post FX/Bloom"));
            Assert.Throws<ArgumentException>(() => factory.Get("Hidden/Post FX/Missing"));

            factory.Dispose();
            // A destroyed Unity object compares equal to null.
            Assert.True(bloom == null);
            Material again = factory.Get("Hidden/Post FX/Bloom");
            Assert.NotSame(bloom, again);
            Assert.True(again != null);
        }
    }
}
